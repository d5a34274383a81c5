/*
 * Holds the known operation_result outcomes. FnsDocumentResponseParser compares incoming
 * operation_result text with each Result to choose a response class. All three share Name result
 * and Id 200 and differ only in Result.
 */
namespace Solrifen.Fns.Protocol.DocumentResponse
{
    public static class FnsDocumentResponseList
    {
        public class FnsDocumentResponseField
        {
            public string Name { get; set; }
            public string Id { get; set; }
            public string Result { get; set; }
        }
        public static FnsDocumentResponseField result200accepted_response = new FnsDocumentResponseField {Name="result",Id = "200", Result = "Accepted"};
        public static FnsDocumentResponseField result200rejected_response = new FnsDocumentResponseField { Name = "result", Id = "200", Result = "Rejected" };
        public static FnsDocumentResponseField result200partial_response = new FnsDocumentResponseField { Name = "result", Id = "200", Result = "Partial" };

    }
}
