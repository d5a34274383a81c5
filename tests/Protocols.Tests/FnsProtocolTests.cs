/*
 * Checks the FNS protocol classes: document XML, reply parsing and API JSON. Each document case
 * sets the subject and operation date, renders the document, and compares its action element with
 * a fixed string in which {D} is replaced by the formatted date. Replies and requests are
 * rendered, parsed back and rendered again. They must come out as the same type with the same
 * text, which ties each writer to its parser.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Newtonsoft.Json;
using Solrifen.Fns.Protocol;
using Solrifen.Fns.Protocol.Document;
using Solrifen.Fns.Protocol.DocumentResponse;
using Solrifen.Fns.Protocol.Documents;
using Solrifen.Fns.Protocol.Logic;
using Solrifen.Fns.Protocol.Request;
using Solrifen.Fns.Protocol.Response;
using Xunit;

public class FnsProtocolTests
{
    /// <summary>
    /// One date is used for every case; its local offset enters the expected operation_date through
    /// zzz, so the expectations hold in any time zone.
    /// </summary>
    private static readonly DateTime Day = new DateTime(2026, 3, 5, 14, 7, 0);

    /// <summary>
    /// Each case pairs a document with the exact XML of its action element. Seen there: 311 writes
    /// each sign as gtin plus serial in an sgtin element, and document dates print as dd.MM.yyyy.
    /// 313 with is_sscc writes sscc and no gtin. 415 keeps costs as given (10.50) and writes
    /// vat_value 0 when it is unset.
    /// </summary>
    public static IEnumerable<object[]> Documents() => new[]
    {
        new object[] { new Fns311RegisterEndPackingDocument { order_type = 1, series_number = "S1", expiration_date = new DateTime(2028, 12, 31), gtin = "04600000000001", tnved_code = "3004", signs = { "SN1", "SN2" } },
            "<register_end_packing action_id=\"311\"><subject_id>1</subject_id><operation_date>{D}</operation_date><order_type>1</order_type><series_number>S1</series_number><expiration_date>31.12.2028</expiration_date><gtin>04600000000001</gtin><tnved_code>3004</tnved_code><signs><sgtin>04600000000001SN1</sgtin><sgtin>04600000000001SN2</sgtin></signs></register_end_packing>" },
        new object[] { new Fns313RegisterProductEmissionDocument { confirm_doc = 1, doc_num = "N1", doc_date = Day, gtin = "04600000000001", is_sscc = true, signs = { "SC1" } },
            "<register_product_emission action_id=\"313\"><subject_id>1</subject_id><operation_date>{D}</operation_date><confirm_doc>1</confirm_doc><doc_num>N1</doc_num><doc_date>05.03.2026</doc_date><signs><sscc>SC1</sscc></signs></register_product_emission>" },
        new object[] { new Fns415MoveOrderDocument { receiver_id = "R1", doc_num = "N2", doc_date = Day, turnover_type = 1, source = 2, contract_type = 3,
                order_details = { new FnsUnionSgtin { sgtin = "SG1", cost = 10.50M, vat_value = 1.05M }, new FnsUnionSscc { details = { sscc = "SC1", details = { new FnsDetail { gtin = "G1", series_number = "S1", cost = 5M } } } } } },
            "<move_order action_id=\"415\"><subject_id>1</subject_id><receiver_id>R1</receiver_id><operation_date>{D}</operation_date><doc_num>N2</doc_num><doc_date>05.03.2026</doc_date><turnover_type>1</turnover_type><source>2</source><contract_type>3</contract_type><order_details><union><sgtin>SG1</sgtin><cost>10.50</cost><vat_value>1.05</vat_value></union><union><sscc_detail><sscc>SC1</sscc><detail><gtin>G1</gtin><series_number>S1</series_number><cost>5</cost><vat_value>0</vat_value></detail></sscc_detail></union></order_details></move_order>" },
        new object[] { new Fns915MultiPackDocument { detail = { new Fns915MultiPackDocument.FnsDetail { sscc = "SC1", content = { "SG1", "SG2" } } } },
            "<multi_pack action_id=\"915\"><subject_id>1</subject_id><operation_date>{D}</operation_date><by_sgtin><detail><sscc>SC1</sscc><content><sgtin>SG1</sgtin><sgtin>SG2</sgtin></content></detail></by_sgtin></multi_pack>" },
        new object[] { new Fns552WithdrawalDocument { withdrawal_type = 10, doc_num = "N3", doc_date = Day, order_details = { "SG1" } },
            "<withdrawal action_id=\"552\"><subject_id>1</subject_id><operation_date>{D}</operation_date><withdrawal_type>10</withdrawal_type><doc_num>N3</doc_num><doc_date>05.03.2026</doc_date><order_details><sgtin>SG1</sgtin></order_details></withdrawal>" },
    };

    [Theory, MemberData(nameof(Documents))]
    public void DocumentGivesTheXmlOfItsAction(FnsBasicDocument document, string expected)
    {
        // subject_id and operation_date are set here rather than in the cases, so every expected
        // string shares these values.
        document.subject_id = "1";
        document.operation_date = Day;
        // The root element carries version 1.19; the action element is looked up as its child by
        // document.Name.
        var root = XElement.Parse(document.ToString());
        Assert.Equal("1.19", root.Attribute("version").Value);
        // DisableFormatting keeps the element on one line so it compares character for character;
        // for example, at a +03:00 offset {D} becomes 2026-03-05T14:07:00+03:00.
        Assert.Equal(expected.Replace("{D}", Day.ToString("yyyy-MM-dd'T'HH:mm:sszzz")), root.Element(document.Name).ToString(SaveOptions.DisableFormatting));
    }

    [Fact]
    public void DocumentRepliesParseByTheirResult()
    {
        // One reply of each of the three result classes, two of them with errors carrying a code,
        // text and sign.
        var replies = new FnsBasicDocumentResponse[]
        {
            new Fns200AcceptedDocumentResponse { Operation = "register", OperationComment = "ok", AcceptTime = Day },
            new Fns200PartialDocumentResponse { Operation = "register", OperationComment = "part", AcceptTime = Day, Errors = { new FnsError("4", "not found", "SG1") } },
            new Fns200RejectedDocumentResponse { Operation = "register", OperationComment = "no", AcceptTime = Day, Errors = { new FnsError("5", "bad", "SG2"), new FnsError("6", "late", "SG3") } },
        };
        foreach (var reply in replies)
        {
            // The parser picks the reply class from the XML; a matching type and identical
            // re-rendered text show that no field is lost.
            var parsed = FnsDocumentResponseParser.Parse(reply.ToString());
            Assert.IsType(reply.GetType(), parsed);
            Assert.Equal(reply.ToString(), parsed.ToString());
        }
        // Renaming Accepted to Unknown gives a reply the parser does not recognise, and truncated
        // XML gives the same: both return null instead of throwing.
        Assert.Null(FnsDocumentResponseParser.Parse(replies[0].ToString().Replace("Accepted", "Unknown")));
        Assert.Null(FnsDocumentResponseParser.Parse("<documents>"));
    }

    [Fact]
    public void ApiJsonRoundTrips()
    {
        // One request of each kind, including nested group info and lists, so the JSON round trip
        // covers nested objects.
        var requests = new FnsBasicRequest[]
        {
            new FnsAuthRequest { client_id = "c1", client_secret = "s1", user_id = "u1", auth_type = "SIGNED_CODE" },
            new FnsSendDocumentRequest { doc_type = 311, document = "PGRvY3VtZW50cy8+", sign = "c2ln", request_id = "q1" },
            new FnsRightsCreateGroupRequest { group_name = "ops", rights = new List<string> { "READ", "WRITE" } },
            new FnsRightsUpdateRequest { group_id = "g7", group_change = new FnsGroupInfo { group_name = "ops2", rights = { "READ" } } },
            new FnsTokenNonResidentRequest { code = "c1", password = "p1" },
            new FnsRegistrationSystemRequest { sys_id = "s1", name = "AS" },
            new FnsRightsListRequest { group_filter = new FnsGroupInfo { group_name = "ops" }, start_from = 10, count = 5 },
        };
        foreach (var request in requests)
        {
            var json = request.ToJson();
            // Url is part of each request object but must not be written into the JSON body.
            Assert.DoesNotContain("Url", json);
            // The parser is told the Url and uses it to decide which request type the JSON belongs
            // to.
            var parsed = FnsRequestParser.Parse(request.Url, json);
            Assert.IsType(request.GetType(), parsed);
            Assert.Equal(request.Url, parsed.Url);
            // Serialising the parsed request again must give the same JSON.
            Assert.Equal(json, parsed.ToJson());
        }
        var response = new FnsGetDocumentsResponse { total = 1, documents = { new FnsDocument { request_id = "q1", document_id = "d1", date = Day, sender = "1", sys_id = "s", doc_type = 311, doc_status = "PROCESSED_DOCUMENT" } } };
        // The documents response needs no parser; a plain JsonConvert round trip must give the
        // same JSON.
        Assert.Equal(response.ToJson(), JsonConvert.DeserializeObject<FnsGetDocumentsResponse>(response.ToJson()).ToJson());
    }
}
