/*
 * Models the partially processed outcome of a document operation, which carries a list of FnsError
 * entries. Parse rebuilds that list from an XML document, and ToString writes the entries back
 * after the base response element, so errors round-trip through the same FnsError type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Fns.Protocol.Logic;

namespace Solrifen.Fns.Protocol.DocumentResponse
{
    public class Fns200PartialDocumentResponse : FnsBasicDocumentResponse
    {
        public List<FnsError> Errors;

        public Fns200PartialDocumentResponse() : base()
        {
            Errors = new List<FnsError>();
        }

        public Fns200PartialDocumentResponse(XDocument xdoc) : base(xdoc) { }

        public override string ActionId => FnsDocumentResponseList.result200partial_response.Id;
        public override string Name => FnsDocumentResponseList.result200partial_response.Name;
        public override string OperationResult => FnsDocumentResponseList.result200partial_response.Result;

        protected override void Parse(XDocument xdoc)
        {
            Errors = new List<FnsError>();
            // Descendants matches errors elements at any depth, and each one becomes one FnsError;
            // if there are none, the list stays empty.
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
