/*
 * Data holder for an account system's id, name and API key.
 */
namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsAccountSystem
    {
        public string account_system_id { get; set; }
        public string name { get; set; }
        public string api_key { get; set; }
    }
}
