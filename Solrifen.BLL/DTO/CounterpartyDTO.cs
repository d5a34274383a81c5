/*
 * Holds a counterparty's identity fields (name, inn, kpp, identifier, nullable form) and its
 * address both as one string and split into region, city, street, building, flat, postal code and
 * FIAS GUIDs.
 */
namespace Solrifen.BLL.DTO
{
    public class CounterpartyDTO : AbstractDTO
    {
        public int id { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string inn { get; set; }
        public string identifier { get; set; }
        public string kpp { get; set; }
        public int? form { get; set; }
        public string fias_aoguid { get; set; }
        public string fias_houseguid { get; set; }
        public string postal_code { get; set; }
        public string city { get; set; }
        public string street { get; set; }
        public string building { get; set; }
        public string flat { get; set; }
        public string region { get; set; }
    }
}
