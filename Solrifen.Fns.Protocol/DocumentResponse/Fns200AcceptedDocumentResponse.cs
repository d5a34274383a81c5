/*
 * Models the accepted outcome of a document operation. Its id, name and result code come from the
 * accepted entry of FnsDocumentResponseList, and it adds no content of its own, so its XML is just
 * the base response element wrapped by AddRoot.
 */
using System.Xml.Linq;
using Solrifen.Fns.Protocol.Logic;

namespace Solrifen.Fns.Protocol.DocumentResponse
{
    public class Fns200AcceptedDocumentResponse : FnsBasicDocumentResponse
    {
        public Fns200AcceptedDocumentResponse() : base()
        {

        }

        public Fns200AcceptedDocumentResponse(XDocument xdoc) : base(xdoc) { }

        public override string ActionId => FnsDocumentResponseList.result200accepted_response.Id;
        public override string Name => FnsDocumentResponseList.result200accepted_response.Name;
        public override string OperationResult => FnsDocumentResponseList.result200accepted_response.Result;

        /// <summary>
        /// Nothing is read here, because the accepted outcome carries no errors.
        /// </summary>
        protected override void Parse(XDocument xdoc)
        {
        }
        public override string ToString()
        {
            var responseXml = CreateResponse();
            return AddRoot(responseXml).ToString();
        }
    }
}
