/*
 * Models the rejected outcome of a document operation, which carries its FnsError entries. Parse
 * rebuilds the list from XML, and ToString appends each error's XML after the element built by
 * CreateResponse, in list order, before AddRoot wraps the whole.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Fns.Protocol.Logic;

namespace Solrifen.Fns.Protocol.DocumentResponse
{
    public class Fns200RejectedDocumentResponse : FnsBasicDocumentResponse
    {
        public List<FnsError> Errors;

        public Fns200RejectedDocumentResponse() : base()
        {
            Errors = new List<FnsError>();
        }

        public Fns200RejectedDocumentResponse(XDocument xdoc) : base(xdoc) { }

        public override string ActionId => FnsDocumentResponseList.result200rejected_response.Id;
        public override string Name => FnsDocumentResponseList.result200rejected_response.Name;
        public override string OperationResult => FnsDocumentResponseList.result200rejected_response.Result;

        protected override void Parse(XDocument xdoc)
        {
            // Parse starts from a fresh list, so errors from construction or from an earlier parse
            // never carry over.
            Errors = new List<FnsError>();
            foreach (var xError in xdoc.Descendants("errors").ToList())
            {
                Errors.Add(new FnsError(xError));
            }
        }
        public override string ToString()
        {
            var responseXml = CreateResponse();
            foreach (var error in Errors)
            {
                responseXml.Add(error.ToXml());
            }
            return AddRoot(responseXml).ToString();
        }
    }
}
