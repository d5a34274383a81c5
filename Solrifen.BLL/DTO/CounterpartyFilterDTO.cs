/*
 * Carries counterparty search criteria: text values for name, address, inn, identifier and kpp, a
 * strict flag, one boolean per sortable column, and a sort direction.
 */
namespace Solrifen.BLL.DTO
{
    public class CounterpartyFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// The constructor clears every sort flag and strict and sets ascending order. Only
        /// direction_asc differs from the bool default of false, so a new filter stays ascending
        /// unless a caller changes it.
        /// </summary>
        public CounterpartyFilterDTO()
        {
            sort_by_name = false;
            sort_by_inn = false;
            sort_by_address = false;
            sort_by_identifier = false;
            sort_by_kpp = false;
            sort_by_form = false;
            strict = false;
            direction_asc = true;
        }

        public string name { get; set; }
        public string address { get; set; }
        public string inn { get; set; }
        public string identifier { get; set; }
        public string kpp { get; set; }

        public bool strict { get; set; }

        public bool sort_by_name { get; set; }
        public bool sort_by_inn { get; set; }
        public bool sort_by_address { get; set; }
        public bool sort_by_identifier { get; set; }
        public bool sort_by_kpp { get; set; }
        public bool sort_by_form { get; set; }

        public bool direction_asc { get; set; }
    }
}
/*
 *  Аннотация: Класс DTO и FilterDTO создан для сериализации данных таблицы MIS.customer
 *  Назначение: Контрагенты
 */
