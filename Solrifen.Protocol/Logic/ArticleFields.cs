/*
 * Holds the field elements for one level; the constructor starts the list empty so callers can add
 * to it without a null check.
 */
using System.Collections.Generic;

namespace Solrifen.Protocol.Logic
{
    public class ArticleFields
    {
        public int Level { get; set; }
        public List<Element> Elements { get; set; }

        public ArticleFields()
        {
            Elements = new List<Element>();
        }
    }
}
