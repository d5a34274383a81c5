/*
 * Turns a response document into the matching FnsBasicDocumentResponse subclass. It reads the
 * first operation_result element and compares its text with the Result values in
 * FnsDocumentResponseList. The string overload parses the text first and then follows the same
 * steps as the XDocument overload. Both return null rather than throwing when the text is not XML,
 * when operation_result is missing or has another value, or when a subclass constructor throws.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Fns.Protocol.DocumentResponse
{
    public static class FnsDocumentResponseParser
    {
        public static FnsBasicDocumentResponse Parse(string line)
        {
            FnsBasicDocumentResponse response = null;
            try
            {
                // XDocument.Parse throws on malformed text rather than returning null, so that
                // case ends in the catch and null is returned.
                XDocument xdoc = XDocument.Parse(line);
                if (xdoc != null)
                {
                    XElement operationResult = xdoc.Descendants("operation_result").FirstOrDefault();
                    if (operationResult != null)
                    {
                        // The comparison is exact and case-sensitive, so accepted, or Accepted
                        // with a leading space, matches no case and the result is null.
                        if (operationResult.Value == FnsDocumentResponseList.result200accepted_response.Result)
                        {
                            response = new Fns200AcceptedDocumentResponse(xdoc);
                        }
                        else if (operationResult.Value == FnsDocumentResponseList.result200partial_response.Result)
                        {
                            response = new Fns200PartialDocumentResponse(xdoc);
                        }
                        else if (operationResult.Value == FnsDocumentResponseList.result200rejected_response.Result)
                        {
                            response = new Fns200RejectedDocumentResponse(xdoc);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return response;
        }

        public static FnsBasicDocumentResponse Parse(XDocument xdoc)
        {
            // Same selection as the string overload, for a document already parsed; a null
            // argument gives null.
            FnsBasicDocumentResponse response = null;
            try
            {
                if (xdoc != null)
                {
                    XElement operationResult = xdoc.Descendants("operation_result").FirstOrDefault();
                    if (operationResult != null)
                    {
                        if (operationResult.Value == FnsDocumentResponseList.result200accepted_response.Result)
                        {
                            response = new Fns200AcceptedDocumentResponse(xdoc);
                        }
                        else if (operationResult.Value == FnsDocumentResponseList.result200partial_response.Result)
                        {
                            response = new Fns200PartialDocumentResponse(xdoc);
                        }
                        else if (operationResult.Value == FnsDocumentResponseList.result200rejected_response.Result)
                        {
                            response = new Fns200RejectedDocumentResponse(xdoc);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return response;
        }
    }
}
