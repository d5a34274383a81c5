/*
 * Address data holder; address_description is read and written under the JSON key
 * addr_description.
 */
using Newtonsoft.Json;

namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsAddress
    {
        public string Aoguid { get; set; }
        public string houseguid { get; set; }
        [JsonProperty("addr_description")]
        public string address_description { get; set; }
    }
}
