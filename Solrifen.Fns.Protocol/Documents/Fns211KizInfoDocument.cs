/*
 * Models a kiz_info answer as plain properties: a Result summary plus optional sgtin, sscc_down
 * and sscc_up sections, each a nested class. It defines no ToString of its own and builds no XML.
 */
using System.Collections.Generic;
using Solrifen.Fns.Protocol.Document;

namespace Solrifen.Fns.Protocol.Documents {
    public class Fns211KizInfoDocument : FnsBasicDocument {
        public Result result { get; set; }
        public SGTIN sgtin { get; set; }
        public SSCC_DOWN sscc_down { get; set; }
        public SSCC_UP sscc_up { get; set; }

        public override int ActionId => FnsDocumentList.kiz_info.id;

        public override string Name => FnsDocumentList.kiz_info.name;
        #region class Result

        public class Result {
            /// <summary>
            /// Defaults to false, so a Result that is never filled reads as not found.
            /// </summary>
            public bool found { get; set; } = false;
            public string sgtin { get; set; }
            public string sscc_down { get; set; }
            public string sscc_up { get; set; }

        }
        #endregion

        #region class SGTIN

        /// <summary>
        /// Details of one sgtin. Dates and codes are kept as raw strings with no parsing or checks.
        /// </summary>
        public class SGTIN {
            public string status { get; set; }
            public string sscc { get; set; }
            public string gtin { get; set; }
            public string series_number { get; set; }
            public string expiration_date { get; set; }
            public string tnved_code { get; set; }
        }
        #endregion

        #region class SSCC_DOWN

        /// <summary>
        /// tree is public, so the parsed answer can set it and callers can read it.
        /// </summary>
        public class SSCC_DOWN {
            public Tree tree { get; set; }

            /// <summary>
            /// Contents of one package: parent_sscc, the sgtin items with their details, and the
            /// sscc codes as plain strings.
            /// </summary>
            public class Tree {
                public string parent_sscc { get; set; }
                public List<SGTIN> sgtin { get; set; }
                public List<string> sscc { get; set; }

                /// <summary>
                /// Both lists start empty, so readers can iterate them without null checks even
                /// when nothing was added.
                /// </summary>
                public Tree() {
                    this.sgtin = new List<SGTIN>();
                    this.sscc = new List<string>();
                }

                #region class SGTIN
                /// <summary>
                /// Has the same fields as the top-level SGTIN plus its own sgtin code, because a
                /// tree holds many items and each one needs its code.
                /// </summary>
                public class SGTIN {
                    public string sgtin { get; set; }
                    public string status { get; set; }
                    public string sscc { get; set; }
                    public string gtin { get; set; }
                    public string series_number { get; set; }
                    public string expiration_date { get; set; }
                    public string tnved_code { get; set; }
                }
                #endregion
            }
        }
        #endregion

        #region class SSCC_UP

        public class SSCC_UP {
            public Info info { get; set; }

            #region class Info
            public class Info {
                public string sscc { get; set; }
                /// <summary>
                /// An integer level, the only non-string field among these models.
                /// </summary>
                public int level { get; set; }
            }
            #endregion
        }
        #endregion

    }
}
