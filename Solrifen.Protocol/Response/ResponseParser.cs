/*
 * Turns one raw text message into a typed response object. It parses the text as XML, takes the
 * name attribute of the first response element, and picks the response class whose constructor
 * receives the whole document. Unknown names, malformed XML and missing elements or attributes all
 * end in a log entry and a null return, so callers must check for null.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Solrifen.Protocol.Interfaces;

namespace Solrifen.Protocol.Response
{
    /// <summary>
    /// Holds no state, so Parse needs no setup before it is called. Adding a response type means
    /// adding a case whose string exactly equals that class's GetName value.
    /// </summary>
    public static class ResponseParser
    {
        public static IResponse Parse(string line)
        {
            // Stays null unless a case below assigns it; this is how every failure path shows up
            // to the caller.
            IResponse result = null;
            try
            {
                // Text that is not well-formed XML, such as a truncated line, throws XmlException,
                // which is caught below.
                var o = XDocument.Parse(line);
                // Because Descendants is used, the response element need not be the root; if there
                // are several, the first in document order decides the type. A missing response
                // element makes First throw InvalidOperationException, and a missing name
                // attribute causes a NullReferenceException.
                var name = o.Descendants("response").First().Attribute("name").Value;
                // Matching is exact and case-sensitive, so "Start-Production-Response" falls
                // through to the default case.
                switch (name)
                {
                    case "get-version-response":
                        result = new GetVersionResponse(o);
                        break;

                    case "check-erp-response":
                        result = new CheckErpResponse(o);
                        break;

                    case "get-orders-response":
                        result = new GetOrdersResponse(o);
                        break;

                    case "check-equipment-response":
                        result = new CheckEquipmentResponse(o);
                        break;

                    case "add-equipment-response":
                        result = new AddEquipmentResponse(o);
                        break;

                    case "delete-equipment-response":
                        result = new DeleteEquipmentResponse(o);
                        break;

                    // UpdateEquipmentResponse, like the start and stop production responses below,
                    // is a SimpleResponse. It therefore reads only a result flag and a
                    // description.
                    case "update-equipment-response":
                        result = new UpdateEquipmentResponse(o);
                        break;

                    case "get-article-list-response":
                        result = new GetArticleListResponse(o);
                        break;

                    case "get-article-fields-response":
                        result = new GetArticleFieldsResponse(o);
                        break;

                    case "get-aggregation-level-list-response":
                        result = new GetAggregationLevelListResponse(o);
                        break;

                    case "get-line-status-response":
                        result = new GetLineStatusResponse(o);
                        break;

                    case "start-production-response":
                        result = new StartProductionResponse(o);
                        break;

                    case "get-serial-numbers-statistics-response":
                        result = new GetSerialNumbersStatisticsResponse(o);
                        break;

                    // Both serial-number responses find their fields with Descendants, so they
                    // accept those fields at any depth in the document.
                    case "query-serial-numbers-response":
                        result = new QuerySerialNumbersResponse(o);
                        break;

                    case "push-serial-numbers-response":
                        result = new PushSerialNumbersResponse(o);
                        break;

                    case "stop-production-response":
                        result = new StopProductionResponse(o);
                        break;

                    case "interrupt-production-response":
                        result = new InterruptProductionResponse(o);
                        break;

                    case "continue-production-response":
                        result = new ContinueProductionResponse(o);
                        break;

                    case "delete-order-response":
                        result = new DeleteOrderResponse(o);
                        break;

                    case "get-license-response":
                        result = new GetLicenseResponse(o);
                        break;

                    case "get-license-personal-key-response":
                        result = new GetLicensePersonalKeyResponse(o);
                        break;

                    // This name mixes an underscore into an otherwise hyphenated string and must
                    // be matched exactly as written.
                    case "fns-send_registration-response":
                        result = new FnsSendRegistrationResponse(o);
                        break;

                    case "reconnect-scanner-response":
                        result = new ReconnectScannerResponse(o);
                        break;

                    case "create-package-response":
                        result = new CreatePackageResponse(o);
                        break;

                    // These two names use underscores throughout, matching the GetName values of
                    // SamplesCompletedErpResponse and ShipmentCompletedErpResponse exactly.
                    case "samples_completed_erp_response":
                        result = new SamplesCompletedErpResponse(o);
                        break;

                    case "shipment_completed_erp_response":
                        result = new ShipmentCompletedErpResponse(o);
                        break;

                    case "get-certificate-list-response":
                        result = new GetCertificateListResponse(o);
                        break;

                    case "get-certificate-response":
                        result = new GetCertificateResponse(o);
                        break;

                    case "fns-create-group-response":
                        result = new FnsCreateGroupResponse(o);
                        break;

                    case "fns-user-login-response":
                        result = new FnsUserLoginResponse(o);
                        break;

                    case "fns-user-logout-response":
                        result = new FnsUserLogoutResponse(o);
                        break;

                    case "fns-get-rights-response":
                        result = new FnsGetRightsResponse(o);
                        break;

                    case "fns-delete-group-response":
                        result = new FnsDeleteGroupResponse(o);
                        break;

                    case "fns-update-group-response":
                        result = new FnsUpdateGroupResponse(o);
                        break;

                    case "fns-create-user-response":
                        result = new FnsCreateUserResponse(o);
                        break;

                    case "fns-delete-user-response":
                        result = new FnsDeleteUserResponse(o);
                        break;

                    // The wire name has no "2", although the class name does. It pairs with the
                    // request named fns-add-user-group-request.
                    case "fns-add-user-group-response":
                        result = new FnsAddUser2GroupResponse(o);
                        break;

                    case "fns-delete-user-group-response":
                        result = new FnsDeleteUser2GroupResponse(o);
                        break;

                    case "fns-update-user-response":
                        result = new FnsUpdateUserResponse(o);
                        break;

                    case "fns-cancel-file-response":
                        result = new FnsCancelFileResponse(o);
                        break;

                    case "add-package-response":
                        result = new AddPackageResponse(o);
                        break;

                    // Well-formed XML with an unrecognised name is logged with the full line at
                    // warning level, and null is returned.
                    default:
                        Log.Util.log.Warn("FAILED! UNKNOWN response = {0}", line);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from XML parsing or from a response constructor stop here. They are
                // logged at error level and Parse returns null instead of rethrowing.
                Log.Util.log.Error(ex, "FAILED! Exception!");
            }
            // A null result means either an unknown name or a failure; the two cases differ only
            // in their log level.
            return result;
        }
    }
}
