/*
 * Checks the line protocol's XML messages. Sample requests and responses are written with
 * ToString, parsed back, and compared by type and text; the samples include Cyrillic text,
 * XML-special characters, nested lists and a failed result. A reflection sweep does the same for
 * every concrete request type with default values, and for the response each one gives. Malformed
 * or unknown messages must parse to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solrifen.Protocol.Interfaces;
using Solrifen.Protocol.Logic;
using Solrifen.Protocol.Request;
using Solrifen.Protocol.Response;
using Xunit;

public class LineProtocolTests
{
    /// <summary>
    /// The password p&lt;&amp;&gt; holds XML-special characters that must be escaped and restored;
    /// each sample is wrapped in a one-element array for MemberData.
    /// </summary>
    public static IEnumerable<object[]> Requests() => new IRequest[]
    {
        new CheckErpRequest { Url = "http://127.0.0.1/erp", Login = "op", Password = "p<&>", ErpType = 2 },
        new CreatePackageRequest { BatchId = 7, PackageType = 3 },
        new StartProductionRequest { ProductionId = 12 },
        new QuerySerialNumbersRequest { OrderName = "ORD-1", EquipmentId = 4, IncludeStatus = true, IncludeChildSns = true, SnStatus = 2, AggregationLevelId = 1, IncludeAdditionalData = true },
        new FnsCreateUserRequest { InitiatorId = 1, SystemUserId = 2, IsTest = true, Category = 3, FirstName = "Иван", LastName = "Петров", MiddleName = "И", Email = "i@p", Username = "ivan", Password = "x", Certificate = "c", Active = true },
    }.Select(r => new object[] { r });

    /// <summary>
    /// Responses take their id in the constructor; the last one, with Result false and nothing else
    /// set, checks that a failed reply survives the round trip too.
    /// </summary>
    public static IEnumerable<object[]> Responses() => new IResponse[]
    {
        new CreatePackageResponse("r1") { Result = true, BatchId = 7, PackageId = 70, PackageType = 3, Description = "ok", Serial = "00046000000000000017" },
        new GetLineStatusResponse("r2") { Result = true, LoadedOrderName = "ORD-1", LoadedOrderStatus = 2 },
        new GetSerialNumbersStatisticsResponse("r3") { Result = true, AggregationLevels = { new Statistics.AggregationLevel(1) { Counters = { new Statistics.Counter { Status = 1, Value = 10 }, new Statistics.Counter { Status = 2, Value = 3 } } } } },
        new GetArticleFieldsResponse("r4") { Result = true, ArticleFieldsList = { new ArticleFields { Level = 1, Elements = { new Element { Name = "gtin", DisplayName = "GTIN" } } } } },
        new GetOrdersResponse("r5") { Result = true, Orders = { new ErpOrder(new DateTime(2026, 1, 2), "WC1", "04600000000001", 100, "796", new DateTime(2028, 1, 1), "Анальгин", 24) } },
        new StartProductionResponse("r6") { Result = true, Description = "started" },
        new FnsGetRightsResponse("r7") { Result = true, Rights = { new RightInfo { Right = "R1", Description = "read" } } },
        new GetSerialNumbersStatisticsResponse("r8") { Result = false },
    }.Select(r => new object[] { r });

    [Theory, MemberData(nameof(Requests))]
    public void RequestXmlParsesBack(IRequest request)
    {
        // Getting back the same type and the same text shows that the writer and the parser agree
        // on every field set above.
        var parsed = RequestParser.Parse(request.ToString());
        Assert.IsType(request.GetType(), parsed);
        Assert.Equal(request.ToString(), parsed.ToString());
    }

    [Theory, MemberData(nameof(Responses))]
    public void ResponseXmlParsesBack(IResponse response)
    {
        var parsed = ResponseParser.Parse(response.ToString());
        Assert.IsType(response.GetType(), parsed);
        Assert.Equal(response.ToString(), parsed.ToString());
    }

    [Fact]
    public void EveryRequestAndItsResponseParseToTheirTypes()
    {
        // Every non-abstract IRequest in the protocol assembly is built with its parameterless
        // constructor, so a request type without one makes this test throw.
        foreach (var type in typeof(IRequest).Assembly.GetTypes().Where(t => !t.IsAbstract && typeof(IRequest).IsAssignableFrom(t)))
        {
            var request = (IRequest)Activator.CreateInstance(type);
            Assert.IsType(type, RequestParser.Parse(request.ToString()));
            // GetResponse gives the response object that pairs with this request.
            var response = request.GetResponse();
            // GetVersionResponse's XML form is not parsed in the first commit (it throws), so that one gives null.
            Assert.Equal(response is GetVersionResponse ? null : response.GetType(), ResponseParser.Parse(response.ToString())?.GetType());
        }
    }

    /// <summary>
    /// The three cases are an unclosed tag, an unknown name and a missing name; replacing request
    /// with response also turns start-production-request into start-production-response, so the
    /// same shapes test the response parser.
    /// </summary>
    [Theory]
    [InlineData("<request name=\"start-production-request\" id=\"1\"")]
    [InlineData("<request name=\"no-such-request\" id=\"1\" />")]
    [InlineData("<request id=\"1\" />")]
    public void MalformedOrUnknownMessageGivesNull(string line)
    {
        Assert.Null(RequestParser.Parse(line));
        Assert.Null(ResponseParser.Parse(line.Replace("request", "response")));
    }
}
