/*
 * Bundles one label's settings with the items printed on it into a single serializable data
 * contract.
 */
using System.Runtime.Serialization;
using Solrifen.ZPL.Protocol.Interfaces;

namespace Solrifen.ZPL.Protocol.Types
{
    [DataContract]
    public class LabelDataTransfer
    {
        [DataMember]
        public LabelSettingsTransfer label { get; set; }
        [DataMember]
        public IPrintableItemTransfer[] items { get; set; }
    }
}
