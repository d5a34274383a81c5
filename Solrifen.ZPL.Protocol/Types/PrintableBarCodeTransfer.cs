/*
 * Carries a barcode's type, position, rotation, text and optional sizing as a data contract; every
 * property is marked DataMember, so DataContract serialization writes and reads all of them.
 */
using Solrifen.ZPL.Protocol.Interfaces;
using Solrifen.ZPL.Protocol.Types;
using System.Runtime.Serialization;

namespace Solrifen.ZPL.Protocol.Types
{
    [DataContract]
    public class PrintableBarCodeTransfer : IPrintableItemTransfer
    {
        [DataMember]
        public string type { get; set; }
        [DataMember]
        public bool useValue { get; set; }
        [DataMember]
        public string textValue { get; set; }
        [DataMember]
        public int left { get; set; }
        [DataMember]
        public int top { get; set; }
        [DataMember]
        public int rotate { get; set; }
        [DataMember]
        public string text { get; set; }
        [DataMember]
        public string barcodeType { get; set; }
        [DataMember]
        public int? barWidth { get; set; }
        /// <summary>
        /// Has a DataMember attribute, so DataContract serialization both writes and reads this
        /// value.
        /// </summary>
        [DataMember]
        public int? codeHeight { get; set; }
        [DataMember]
        public int? size { get; set; }

        /// <summary>
        /// Sets the defaults for objects built in code; DataContractSerializer does not run this
        /// constructor when deserializing, so members missing from incoming data keep their type
        /// defaults (null strings, zero, false) instead of these values.
        /// </summary>
        public PrintableBarCodeTransfer()
        {
            this.type = string.Empty;
            this.useValue = false;
            // Unlike the other strings, textValue starts as "0" rather than empty.
            this.textValue = "0";
            this.left = 0;
            this.top = 0;
            this.rotate = 0;
            this.text = string.Empty;
            this.barcodeType = string.Empty;
            this.barWidth = null;
            this.codeHeight = null;
            this.size = null;
        }
    }    
}
