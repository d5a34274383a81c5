/*
 * Carries label settings across the data contract under short member names.
 * LabelSettings.ToTransferObject fills it, for example SizeX into labelSizeX.
 */
using System;
using System.Runtime.Serialization;

namespace Solrifen.ZPL.Protocol.Types
{
    [DataContract]
    public class LabelSettingsTransfer
    {
        [DataMember]
        public Int32 id { get; set; }

        [DataMember]
        public String name { get; set; }

        [DataMember]
        public Int32 labelPD { get; set; }

        [DataMember]
        public Int32 labelSizeX { get; set; }

        [DataMember]
        public Int32 labelSizeY { get; set; }
    }
}
