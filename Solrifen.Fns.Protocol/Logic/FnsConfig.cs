/*
 * Fixed protocol constants: the XML Schema instance namespace behind the xsi prefix, the document
 * version that AddRoot writes on the documents root, and the API version and path segments.
 */
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.Logic
{
    public static class FnsConfig
    {
        public static XNamespace w3nsp
        {
            get
            {
                return "http://www.w3.org/2001/XMLSchema-instance";
            }
        }

        public static string DocVersion
        {
            get
            {
                return "1.19";
            }
        }

        public static string ApiVersion
        {
            get
            {
                return "v1";
            }
        }

        public static string ApiPath
        {
            get
            {
                return "api";
            }
        }
    }
}
