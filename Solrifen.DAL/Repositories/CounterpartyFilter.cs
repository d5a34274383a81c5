/*
 * Holds counterparty search criteria as a plain settable object with no logic beyond its defaults.
 * It carries string fields to match on, a strict flag for duplicate searches, six sort flags and a
 * sort direction.
 */
using System.Data.Entity;
using Solrifen.DAL.Entities;
using Solrifen.DAL.Interfaces;

namespace Solrifen.DAL.Repositories
{
    public class CounterpartyFilter : IFilter
    {
        /// <summary>
        /// The defaults turn every sort flag off and the direction to ascending, while the string
        /// criteria stay null until a caller sets them.
        /// </summary>
        public CounterpartyFilter()
        {
            //Set sorting parameters to false
            sort_by_name = false;
            sort_by_inn = false;
            sort_by_address = false;
            sort_by_identifier = false;
            sort_by_kpp = false;
            sort_by_form = false;
            //Duplicates search strict
            strict = false;
            //Sort direction
            direction_asc = true;
        }
        //String search parameters
        public string name { get; set; }
        public string address { get; set; }
        public string inn { get; set; }
        public string identifier { get; set; }
        public string kpp { get; set; }
        //Duplicates search strict
        public bool strict { get; set; }
        //Sorting parameters
        public bool sort_by_name { get; set; }
        public bool sort_by_inn { get; set; }
        public bool sort_by_address { get; set; }
        public bool sort_by_identifier { get; set; }
        public bool sort_by_kpp { get; set; }
        public bool sort_by_form { get; set; }
        //Sort direction
        public bool direction_asc { get; set; }
    }
}
