/*
 * Turns one incoming text line holding an XML document into the matching request object. It parses
 * the text, takes the first request element at any depth, reads its name attribute and switches on
 * it to call that class's XML constructor, which reads the id and then the payload. Every failure
 * ends in a log entry and a null result rather than an exception.
 */
using Solrifen.Log;
using Solrifen.Protocol.Interfaces;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Solrifen.Protocol.Request
{
    public static class RequestParser
    {
        public static IRequest Parse(string line)
        {
            // Stays null unless a case below constructs a request, so callers must check for null.
            IRequest r = null;

            try
            {
                // Malformed XML throws XmlException here, which is caught below.
                XDocument xml = XDocument.Parse(line);
                // First throws InvalidOperationException when there is no request element; a
                // nested request element is accepted here, but the shown Parse overrides read
                // xml.Element("request"), which needs it to be the root.
                var request = xml.Descendants("request").First();
                // A missing name attribute throws NullReferenceException, which is caught below.
                var name = request.Attribute("name").Value;

                // The string switch compares ordinally and case-sensitively, so
                // "Get-Version-Request" matches nothing and goes to default.
                switch (name)
                {
                    // Exceptions from the base constructor, such as a missing id attribute, reach
                    // the catch below; payload errors are logged inside each shown Parse and still
                    // yield a request.
                    case RequestList.get_version_request: r = new GetVersionRequest(xml); break;
                    case RequestList.check_erp_request: r = new CheckErpRequest(xml); break;
                    case RequestList.get_orders_request: r = new GetOrdersRequest(xml); break;
                    case RequestList.check_equipment_request: r = new CheckEquipmentRequest(xml); break;
                    case RequestList.add_equipment_request: r = new AddEquipmentRequest(xml); break;
                    case RequestList.delete_equipment_request: r = new DeleteEquipmentRequest(xml); break;
                    case RequestList.update_equipment_request: r = new UpdateEquipmentRequest(xml); break;
                    case RequestList.get_article_list_request: r = new GetArticleListRequest(xml); break;
                    case RequestList.get_article_fields_request: r = new GetArticleFieldsRequest(xml); break;
                    case RequestList.get_aggregation_level_list_request: r = new GetAggregationLevelListRequest(xml); break;
                    case RequestList.get_line_status_request: r = new GetLineStatusRequest(xml); break;
                    case RequestList.start_production_request: r = new StartProductionRequest(xml); break;
                    case RequestList.get_serial_numbers_statistics_request: r = new GetSerialNumbersStatisticsRequest(xml); break;
                    case RequestList.query_serial_numbers_request: r = new QuerySerialNumbersRequest(xml); break;
                    case RequestList.push_serial_numbers_request: r = new PushSerialNumbersRequest(xml); break;
                    case RequestList.stop_production_request: r = new StopProductionRequest(xml); break;
                    case RequestList.interrupt_production_request: r = new InterruptProductionRequest(xml); break;
                    case RequestList.continue_production_request: r = new ContinueProductionRequest(xml); break;
                    case RequestList.delete_order_request: r = new DeleteOrderRequest(xml); break;
                    case RequestList.get_license_request: r = new GetLicenseRequest(xml); break;
                    case RequestList.get_license_personal_key_request: r = new GetLicensePersonalKeyRequest(xml); break;
                    case RequestList.fns_send_registration_request: r = new FnsSendRegistrationRequest(xml); break;
                    case RequestList.reconnect_scanner_request: r = new ReconnectScannerRequest(xml); break;
                    case RequestList.create_package_request: r = new CreatePackageRequest(xml); break;
                    case RequestList.shipment_completed_erp_request: r = new ShipmentCompletedErpRequest(xml); break;
                    case RequestList.samples_completed_erp_request: r = new SamplesCompletedErpRequest(xml); break;
                    case RequestList.get_certificate_list_request: r = new GetCertificateListRequest(xml); break;
                    case RequestList.get_certificate_request: r = new GetCertificateRequest(xml); break;
                    case RequestList.fns_create_group_request: r = new FnsCreateGroupRequest(xml); break;
                    case RequestList.fns_user_login_request: r = new FnsUserLoginRequest(xml); break;
                    case RequestList.fns_user_logout_request: r = new FnsUserLogoutRequest(xml); break;
                    case RequestList.fns_get_rights_request: r = new FnsGetRightsRequest(xml); break;
                    case RequestList.fns_delete_group_request: r = new FnsDeleteGroupRequest(xml); break;
                    case RequestList.fns_update_group_request: r = new FnsUpdateGroupRequest(xml); break;
                    case RequestList.fns_create_user_request: r = new FnsCreateUserRequest(xml); break;
                    case RequestList.fns_delete_user_request: r = new FnsDeleteUserRequest(xml); break;
                    // The user-group names map to classes spelled with User2Group.
                    case RequestList.fns_add_user_group_request: r = new FnsAddUser2GroupRequest(xml); break;
                    case RequestList.fns_delete_user_group_request: r = new FnsDeleteUser2GroupRequest(xml); break;
                    case RequestList.fns_update_user_request: r = new FnsUpdateUserRequest(xml); break;
                    case RequestList.fns_cancel_file_request: r = new FnsCancelFileRequest(xml); break;
                    case RequestList.add_package_request: r=new AddPackageRequest(xml);break;
                    // Logs the whole input line and leaves r null.
                    default: Util.log.Warn("FAILED! UNKNOWN request = {0}", line); break;
                }
            }
            catch (Exception e)
            {
                // Any exception from parsing, lookup or construction is logged and swallowed; a
                // throwing constructor never assigns r.
                Util.log.Error(e, "FAILED! Exception!");
            }

            // Null signals an unknown name or a failure, and the log holds the detail.
            return r;
        }
    }
}
