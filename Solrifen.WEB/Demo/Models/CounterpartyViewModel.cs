/*
 * Backs the counterparty form. Validation attributes check the name, tax numbers and identifier.
 * The address is kept both as a search string and as separate parts with their FIAS object and
 * house ids. The constructor builds the selectable list of legal forms once, and form holds the
 * numeric value of the chosen entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;
using Solrifen.BLL.Logic;

namespace Solrifen.WEB.Demo.Models
{
    public class CounterpartyViewModel
    {
        public CounterpartyViewModel()
        {
            FormList = new List<SelectListItem>();
            // Adds one item per value of CounterpartyForm.eType, in the order Enum.GetValues
            // returns them, with the numeric value as the posted string and the helper's
            // description as the visible label.
            Enum.GetValues(typeof(CounterpartyForm.eType)).Cast<CounterpartyForm.eType>().ToList().ForEach(x =>
              {
                  FormList.Add(new SelectListItem() { Value = ((int)x).ToString(), Text = CounterpartyForm.Description(x) });
              });
            // Starts at 0 whether or not 0 is one of the enum's values.
            form = 0;
        }

        /// <summary>
        /// Getter-only, so the list built in the constructor is the only instance this model ever
        /// exposes.
        /// </summary>
        public List<SelectListItem> FormList { get; }

        public int id { get; set; }

        [Required(ErrorMessage = "Обязательное поле")]
        [Display(Name = "Название")]
        [StringLength(128, ErrorMessage = "Превышен лимит 128 символов")]
        public string name { get; set; }

        [Display(Name = "Поиск адреса")]
        public string address { get; set; }

        [Display(Name = "ИНН")]
        [Required(ErrorMessage = "Обязательное поле")]
        [RegularExpression("^[0-9]{10,12}$", ErrorMessage = "Неверный формат, не менее 10 и не более 12 цифр")]
        public string inn { get; set; }

        [Display(Name = "Идентификатор")]
        [Required(ErrorMessage = "Обязательное поле")]
        [RegularExpression("^[0-9]{14}$", ErrorMessage = "Неверный формат (14 цифр)")]
        public string identifier { get; set; }

        /// <summary>
        /// Not required: RegularExpression lets null or empty values pass, so the nine-digit rule
        /// applies only when a value is entered.
        /// </summary>
        [Display(Name = "КПП")]
        [RegularExpression("^[0-9]{9}$", ErrorMessage = "Неверный формат (9 цифр)")]
        public string kpp { get; set; }

        [Display(Name = "Форма")]
        public int form { get; set; }

        /// <summary>
        /// The FIAS ids and address parts carry no validation and are accepted as posted.
        /// </summary>
        [Display(Name = "Ид. объекта")]
        public string fias_aoguid { get; set; }

        [Display(Name = "Ид. дома")]
        public string fias_houseguid { get; set; }

        [Display(Name = "Индекс")]
        public string postal_code { get; set; }

        [Display(Name = "Нас.пункт")]
        public string city { get; set; }

        [Display(Name = "Улица")]
        public string street { get; set; }

        [Display(Name = "Номер дома")]
        public string building { get; set; }

        [Display(Name = "Квартира")]
        public string flat { get; set; }

        [Display(Name = "Регион")]
        public string region { get; set; }

        public string fias_api_key { get; set; }

    }
}
