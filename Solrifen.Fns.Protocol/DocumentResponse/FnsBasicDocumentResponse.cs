/*
 * Base for parsed document responses. The XDocument constructor reads the shared operation,
 * operation_comment, session_ui and accept_time values, then calls the abstract Parse so a
 * subclass can read its own fields. Subclasses rebuild XML in ToString through CreateResponse and
 * AddRoot. The parameterless constructor only sets a new session id.
 */
using Solrifen.Fns.Protocol.Interface;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.DocumentResponse
{
    /// <summary>
    /// Базовый класс ответа операции с документами
    /// </summary>
    public abstract class FnsBasicDocumentResponse : IFnsDocumentResponse
    {
        /// <summary>
        /// Дата подтверждения
        /// </summary>
        public DateTime AcceptTime { get; set; }

        /// <summary>
        /// Выполняемая операции с документом
        /// </summary>
        public string Operation { get; set; }

        /// <summary>
        /// Идентификатор сессии
        /// </summary>
        public string SessionUI { get; set; }

        /// <summary>
        /// Text of operation_comment; stays null when that element is missing.
        /// </summary>
        public string OperationComment { get; set; }

        public FnsBasicDocumentResponse()
        {
            SessionUI = Guid.NewGuid().ToString();
        }

        public FnsBasicDocumentResponse(XDocument xdoc)
        {
            XElement operation = xdoc.Descendants("operation").FirstOrDefault();
            if (operation != null)
            {
                Operation = operation.Value;
            }
            XElement operationComment = xdoc.Descendants("operation_comment").FirstOrDefault();
            if (operationComment != null)
            {
                this.OperationComment = operationComment.Value;
            }
            // session_ui and accept_time are required: a missing result element or attribute
            // throws here, before Parse runs.
            SessionUI = xdoc.Descendants("result").First().Attribute("session_ui").Value;
            AcceptTime = DateTime.Parse(xdoc.Descendants("result").First().Attribute("accept_time").Value);
            // Parse is called from the base constructor, so it runs before the derived constructor
            // body; anything that body assigns overwrites what Parse read.
            Parse(xdoc);
        }

        protected XElement CreateResponse()
        {
            // The element is named after Name. accept_time is written as date, a literal T, time
            // and UTC offset, ending for example T14:05:00+03:00.
            XElement element = new XElement(Name,
                new XAttribute("action_id", ActionId),
                new XAttribute("session_ui", this.SessionUI),
                new XAttribute("accept_time", this.AcceptTime.ToString("yyyy-MM-dd\"T\"HH:mm:ss\"\"zzz"))
                );
            element.Add(new XElement("operation", this.Operation));
            element.Add(new XElement("operation_result", this.OperationResult));
            element.Add(new XElement("operation_comment", this.OperationComment));
            return element;
        }

        public abstract string ActionId { get; }
        public abstract string Name { get; }
        public abstract string OperationResult { get; }
        protected abstract void Parse(XDocument xdoc);
        public abstract override string ToString();

        protected XElement AddRoot(XElement element)
        {
            // Wraps the element in a documents root that declares the xsi prefix and carries the
            // document version from FnsConfig.
            return new XElement("documents", new XAttribute(XNamespace.Xmlns + "xsi", Logic.FnsConfig.w3nsp.NamespaceName), new XAttribute("version", Logic.FnsConfig.DocVersion), element);
        }
    }
}
