// Stands in for the Entity Framework 6 provider for MySQL (not served): maps the model's types to MySQL column
// types (ProviderManifest.xml) and back.
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace EntityFramework.MySql
{
    public class MySqlProviderManifest : DbXmlEnabledProviderManifest
    {
        public static readonly MySqlProviderManifest Instance = new MySqlProviderManifest();

        private MySqlProviderManifest()
            : base(XmlReader.Create(typeof(MySqlProviderManifest).Assembly.GetManifestResourceStream("EntityFramework.MySql.ProviderManifest.xml")))
        {
        }

        // Only asked for by design-time schema tools, which this code does not use.
        protected override XmlReader GetDbInformation(string informationType) => null;

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var edm = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            switch (storeType.EdmType.Name)
            {
                case "varchar": return TypeUsage.CreateStringTypeUsage(edm, true, false, (int)storeType.Facets["MaxLength"].Value);
                case "longtext": return TypeUsage.CreateStringTypeUsage(edm, true, false);
                case "longblob": return TypeUsage.CreateBinaryTypeUsage(edm, false);
                case "decimal": return TypeUsage.CreateDecimalTypeUsage(edm, (byte)storeType.Facets["Precision"].Value, (byte)storeType.Facets["Scale"].Value);
                default: return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            var store = GetStoreTypes().First(t => t.PrimitiveTypeKind == kind);
            var facets = edmType.Facets;
            switch (kind)
            {
                case PrimitiveTypeKind.String:
                    // The FixedLength and Unicode facets are ignored: every string becomes a
                    // Unicode variable-length type of its max length, or longtext, whereas the
                    // MySQL provider maps fixed-length strings to char.
                    return facets.TryGetValue("MaxLength", false, out var length) && !length.IsUnbounded && length.Value is int max && max <= 16383
                        ? TypeUsage.CreateStringTypeUsage(store, true, false, max)
                        : TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["longtext"], true, false);
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(store, false);
                case PrimitiveTypeKind.Decimal:
                    return TypeUsage.CreateDecimalTypeUsage(store, facets["Precision"].Value as byte? ?? 18, facets["Scale"].Value as byte? ?? 2);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(store);
            }
        }

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '~';
            return true;
        }

        public override string EscapeLikeArgument(string argument) => Regex.Replace(argument, "[~%_]", "~$0");
    }
}
