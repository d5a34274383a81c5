/*
 * Catalogue of report kinds. Each entry pairs the XML element name with the numeric action_id that
 * FnsBasicDocument writes, and each document class returns one entry's name and id from its Name
 * and ActionId.
 */
namespace Solrifen.Fns.Protocol.Document {
    /// <summary>
    /// Entries are static fields created once and shared by all documents, so changing an entry's
    /// name or id changes every report of that kind.
    /// </summary>
    public static class FnsDocumentList {

        /// <summary>
        /// Each name matches its field name and is used verbatim as an XML element name, so it must
        /// stay a valid XML name.
        /// </summary>
        public static FnsDocumentField register_end_packing = new FnsDocumentField {
            name = "register_end_packing",
            id = 311
        };

        public static FnsDocumentField register_product_emission = new FnsDocumentField {
            name = "register_product_emission",
            id = 313
        };

        public static FnsDocumentField move_owner = new FnsDocumentField {
            name = "move_owner",
            id = 381
        };

        public static FnsDocumentField move_order = new FnsDocumentField {
            name = "move_order",
            id = 415
        };

        public static FnsDocumentField move_unregistered_order = new FnsDocumentField {
            name = "move_unregistered_order",
            id = 441
        };

        public static FnsDocumentField register_control_samples = new FnsDocumentField {
            name = "register_control_samples",
            id = 312
        };

        public static FnsDocumentField unit_unpack = new FnsDocumentField {
            name = "unit_unpack",
            id = 912
        };

        public static FnsDocumentField unit_extract = new FnsDocumentField {
            name = "unit_extract",
            id = 913
        };

        public static FnsDocumentField unit_append = new FnsDocumentField {
            name = "unit_append",
            id = 914
        };

        /// <summary>
        /// move_place, id 431, backs the move report class: its name becomes the report element
        /// move_place and its id becomes the action_id attribute.
        /// </summary>
        public static FnsDocumentField move_place = new FnsDocumentField {
            name = "move_place",
            id = 431
        };

        /// <summary>
        /// query_kiz_info (210) and kiz_info (211) are the entries used by the query document and
        /// the info model.
        /// </summary>
        public static FnsDocumentField query_kiz_info = new FnsDocumentField {
            name = "query_kiz_info",
            id = 210
        };

        public static FnsDocumentField kiz_info = new FnsDocumentField {
            name = "kiz_info",
            id = 211
        };

        public static FnsDocumentField multi_pack = new FnsDocumentField {
            name = "multi_pack",
            id = 915
        };

        public static FnsDocumentField unit_pack = new FnsDocumentField {
            name = "unit_pack",
            id = 911
        };

        public static FnsDocumentField relabeling = new FnsDocumentField {
            name = "relabeling",
            id = 811
        };

        public static FnsDocumentField withdrawal = new FnsDocumentField {
            name = "withdrawal",
            id = 552
        };

        public static FnsDocumentField move_destruction = new FnsDocumentField {
            name = "move_destruction",
            id = 541
        };

        public static FnsDocumentField destruction = new FnsDocumentField {
            name = "destruction",
            id = 542
        };
        public static FnsDocumentField refusal_receiver = new FnsDocumentField {
            name = "refusal_receiver",
            id = 252
        };


        /// <summary>
        /// A plain holder with public setters. The id is written as the text of the action_id
        /// attribute and the name as the element name.
        /// </summary>
        public class FnsDocumentField {
            public string name {get; set; }
            public int id {get; set; }
        }
    }
}
