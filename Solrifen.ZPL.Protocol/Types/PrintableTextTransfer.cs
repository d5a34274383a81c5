/*
 * Data-contract transfer form of a text item, adding text, size and font to the shared item
 * properties.
 */
using Solrifen.ZPL.Protocol.Interfaces;
using System;
using System.Runtime.Serialization;

namespace Solrifen.ZPL.Protocol.Types
{
    /// <summary>
    /// Every property carries DataMember, so a data-contract serializer writes all nine members
    /// under their lower-case names.
    /// </summary>
    [DataContract]
    public class PrintableTextTransfer : IPrintableItemTransfer
    {
        [DataMember]
        public string type { get; set; }
        [DataMember]
        public Boolean useValue { get; set; }
        [DataMember]
        public String textValue { set; get; }
        [DataMember]
        public int left { get; set; }
        [DataMember]
        public int top { get; set; }
        [DataMember]
        public int rotate { get; set; }
        [DataMember]
        public string text { get; set; }
        [DataMember]
        public string size { get; set; }
        [DataMember]
        public string font { get; set; }

        /// <summary>
        /// Strings start empty, position and rotation at zero and textValue at "0"; font is not set
        /// here, so it stays null.
        /// </summary>
        public PrintableTextTransfer()
        {
            this.type = String.Empty;
            this.useValue = false;
            this.textValue = "0";
            this.left = 0;
            this.top = 0;
            this.rotate = 0;
            this.text = String.Empty;
            this.size = String.Empty;
        }
    }
}
