/*
 * Plain data holder pairing an article name with its flags string.
 */
namespace Solrifen.Protocol.Logic
{
    public class Article
    {
        public string Name { get; set; }
        public string Flags { get; set; }
    }
}
