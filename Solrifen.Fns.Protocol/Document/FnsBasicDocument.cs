/*
 * Shared base for outgoing reports. Subclasses supply Name and ActionId; in ToString they call
 * CreateRequest, or CreateNoOperationDateRequest followed by AddOperationDate, then add their own
 * elements and pass the result to AddRoot for the documents wrapper.
 */
using System.Xml.Linq;
using Solrifen.Fns.Protocol.Interface;
using System;
using Solrifen.Fns.Protocol.Logic;

namespace Solrifen.Fns.Protocol.Document
{
    public abstract class FnsBasicDocument : IFnsDocument
    {
        public abstract int ActionId { get; }

        public abstract string Name { get; }

        public string subject_id { get; set; }

        public System.DateTime operation_date { get; set; }

        protected XElement CreateRequest()
        {
            var r = new XElement(Name, new XAttribute("action_id", ActionId));
            r.Add(new XElement("subject_id", subject_id));
            // In the verbatim string each doubled quote is one quote, so "T" writes a literal T
            // and the empty pair writes nothing. The result is the date, T, the time to the
            // second, then an offset such as +03:00.
            r.Add(new XElement("operation_date", operation_date.ToString(@"yyyy-MM-dd""T""HH:mm:ss""""zzz")));
            return r;

        }

        /// <summary>
        /// Lets a subclass put its own elements between subject_id and operation_date, then append
        /// the date with AddOperationDate.
        /// </summary>
        protected XElement CreateNoOperationDateRequest()
        {
            var r = new XElement(Name, new XAttribute("action_id", ActionId));
            r.Add(new XElement("subject_id", subject_id));
            return r;

        }
        protected void AddOperationDate(XElement xml)
        {
            xml.Add(new XElement("operation_date", operation_date.ToString(@"yyyy-MM-dd""T""HH:mm:ss""""zzz")));
        }

        protected XElement AddRoot(XElement element)
        {
            var x = new XElement("documents", new XAttribute(XNamespace.Xmlns + "xsi", FnsConfig.w3nsp.NamespaceName), new XAttribute("version", FnsConfig.DocVersion), element);

            return x;
        }

    }
}
