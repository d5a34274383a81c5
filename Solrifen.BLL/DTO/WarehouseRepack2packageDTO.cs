/*
 * Links a package, by optional id and serial, to an optional repack document, with a nullable
 * operation code.
 */
namespace Solrifen.BLL.DTO
{
    public class WarehouseRepack2packageDTO: AbstractDTO
    {

        public int id { get; set; }
        public int? repack_id { get; set; }
        public int? package_id { get; set; }
        public string package_serial { get; set; }
        public int? operation { get; set; }

    }
}
