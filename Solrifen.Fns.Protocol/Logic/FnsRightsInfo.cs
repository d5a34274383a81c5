/*
 * Data holder pairing a right with its description.
 */
namespace Solrifen.Fns.Protocol.Logic
{
    public class FnsRightsInfo
    {
        public string right { get; set; }
        public string description { get; set; }
    }
}
