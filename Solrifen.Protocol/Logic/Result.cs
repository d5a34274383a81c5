/*
 * Carries an operation outcome with an error id, and renders it either as a result XML element or
 * as compact bracketed text.
 */
using System.Xml.Linq;

namespace Solrifen.Protocol.Logic
{
    public class Result
    {
        public string ReturnValue { get; set; }
        public int ErrorId { get; set; }
        public string Concerning { get; set; }
        public string Identifier { get; set; }

        /// <summary>
        /// The comparison is case-sensitive: only exactly "ok" counts, so "OK" or null gives false.
        /// </summary>
        public bool IsOK
        {
            get
            {
                return this.ReturnValue == "ok";
            }
        }

        /// <summary>
        /// Every child is always written; a null string yields an empty element, and ErrorId 0 is
        /// written as 0.
        /// </summary>
        public XElement ToXml()
        {
            return new XElement("result",
                    new XElement("return-value", ReturnValue),
                    new XElement("error-id", ErrorId),
                    new XElement("concerning", Concerning),
                    new XElement("identifier", Identifier));
        }

        /// <summary>
        /// Adds a part only for non-empty strings and a non-zero ErrorId, so ReturnValue "fail"
        /// with ErrorId 7 gives "[return_value: fail][error_id: 7]", and all defaults give an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            string r = "";

            if (!string.IsNullOrEmpty(ReturnValue))
            {
                r += "[return_value: " + ReturnValue + "]";
            }

            if (ErrorId != 0)
            {
                r += "[error_id: " + ErrorId + "]";
            }

            if (!string.IsNullOrEmpty(Concerning))
            {
                r += "[concerning: " + Concerning + "]";
            }

            if (!string.IsNullOrEmpty(Identifier))
            {
                r += "[identifier: " + Identifier + "]";
            }

            return r;
        }
    }
}
