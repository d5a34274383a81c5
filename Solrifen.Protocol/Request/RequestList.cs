/*
 * Names every request kind as the exact value of the request element's name attribute. These are
 * const because RequestParser.Parse uses them as switch case labels, which must be distinct
 * compile-time constants, and each constant here has a case there.
 */
namespace Solrifen.Protocol.Request
{
    public static class RequestList
    {
        /// <summary>
        /// The shown request classes return from GetName the same literal as their constant here,
        /// so a request serialized by ToString is dispatched back to the same class.
        /// </summary>
        public const string get_version_request = "get-version-request";
        public const string check_erp_request = "check-erp-request";
        public const string get_orders_request = "get-orders-request";
        public const string check_equipment_request = "check-equipment-request";
        public const string add_equipment_request = "add-equipment-request";
        public const string delete_equipment_request = "delete-equipment-request";
        public const string update_equipment_request = "update-equipment-request";
        public const string get_article_list_request = "get-article-list-request";
        public const string get_article_fields_request = "get-article-fields-request";
        public const string get_aggregation_level_list_request = "get-aggregation-level-list-request";
        public const string get_line_status_request = "get-line-status-request";
        public const string start_production_request = "start-production-request";
        public const string get_serial_numbers_statistics_request = "get-serial-numbers-statistics-request";
        public const string query_serial_numbers_request = "query-serial-numbers-request";
        public const string push_serial_numbers_request = "push-serial-numbers-request";
        public const string stop_production_request = "stop-production-request";
        public const string interrupt_production_request = "interrupt-production-request";
        public const string continue_production_request = "continue-production-request";
        public const string delete_order_request = "delete-order-request";
        public const string get_license_request = "get-license-request";
        public const string get_license_personal_key_request = "get-license-personal-key-request";
        /// <summary>
        /// The fns-prefixed names map to classes with an Fns prefix; fns-add-user-group and
        /// fns-delete-user-group go to FnsAddUser2GroupRequest and FnsDeleteUser2GroupRequest.
        /// </summary>
        public const string fns_send_registration_request = "fns-send-registration-request";
        public const string fns_create_group_request = "fns-create-group-request";
        public const string fns_delete_group_request = "fns-delete-group-request";
        public const string fns_update_group_request = "fns-update-group-request";
        public const string fns_user_login_request = "fns-user-login-request";
        public const string fns_user_logout_request = "fns-user-logout-request";
        public const string fns_get_rights_request = "fns-get-rights-request";
        public const string fns_create_user_request = "fns-create-user-request";
        public const string fns_delete_user_request = "fns-delete-user-request";
        public const string fns_add_user_group_request = "fns-add-user-group-request";
        public const string fns_delete_user_group_request = "fns-delete-user-group-request";
        public const string fns_update_user_request = "fns-update-user-request";
        public const string fns_cancel_file_request = "fns-cancel-file-request";
        public const string reconnect_scanner_request = "reconnect-scanner-request";
        public const string create_package_request = "create-package-request";
        /// <summary>
        /// These two values use underscores, unlike the hyphenated rest; matching is exact, so a
        /// sender using a hyphenated form falls to the parser's unknown branch.
        /// </summary>
        public const string samples_completed_erp_request = "samples_completed_erp_request";
        public const string shipment_completed_erp_request = "shipment_completed_erp_request";
        public const string get_certificate_list_request = "get-certificate-list-request";
        public const string get_certificate_request = "get-certificate-request";
        /// <summary>
        /// Adding a request kind needs a constant here, a matching case in RequestParser.Parse and
        /// a class whose GetName returns the same string.
        /// </summary>
        public const string add_package_request = "add-package-request";
    }
}
