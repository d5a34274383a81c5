/*
 * Plain data holder pairing a field name with the name shown for it.
 */
namespace Solrifen.Protocol.Logic
{
    public class Element
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
    }
}
