/*
 * Describes one package for display. type, status and child_type are nullable. Each text property
 * turns a missing value into an empty string. Otherwise it looks up the description through
 * PackageType or PackageStatus on every read.
 */
using Solrifen.BLL.Logic;

namespace Solrifen.WEB.Demo.Models
{
    public class PackageViewModel
    {
        public int id { get; set; }
        public string serial { get; set; }
        public int? type { get; set; }
        public int? status { get; set; }
        public int batch_id { get; set; }
        /// <summary>
        /// Type of the packages held inside this one; its text uses the same PackageType lookup as
        /// type.
        /// </summary>
        public int? child_type { get; set; }
        public int? child_amount { get; set; }
        public int? size { get; set; }
        public string package_url { get; set; }

        public string product_name { get; set; }
        public string batch_serial { get; set; }

        public string type_text
        {
            get
            {
                if (!type.HasValue) return "";
                return PackageType.Description(type.Value);
            }
        }

        public string status_text
        {
            get
            {
                if (!status.HasValue) return "";
                return PackageStatus.Description(status.Value);
            }
        }

        public string child_type_text
        {
            get
            {
                if (!child_type.HasValue) return "";
                return PackageType.Description(child_type.Value);
            }
        }
    }
}
