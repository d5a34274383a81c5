/*
 * Carries one production order between MVC views and controllers: customer and product details,
 * serial-number and batch settings, print and packing counts for each packaging level, and the ERP
 * and error fields. Data-annotation attributes supply form labels and validation rules. The
 * read-only properties turn stored numbers into display strings: status text and color through
 * ProductionStatus, a progress CSS class, percentages and remaining counts. Each computed property
 * reads only this object's own fields, so it reflects whatever was set last and needs no
 * particular call order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;
using Solrifen.BLL.Logic;

namespace Solrifen.WEB.Demo.Models
{
    public class ProductionViewModel
    {
        [Key]
        public int id { get; set; }
        [Display(Name="Дата")]
        public DateTime create_date { get; set; }
        public DateTime finish_date { get; set; }
        [Display(Name = "Статус")]
        public int status { get; set; }
        public int previous_status { get; set; }
        [Display(Name = "Статус")]
        public string status_text { get { return ProductionStatus.Description(status); } }
        public string status_color { get { return ProductionStatus.Color(status); } }
        [Display(Name = "Название компании")]
        [StringLength(128, ErrorMessage = "Превышен лимит 128 символов")]
        public string customer_name { get; set; }
        [Display(Name = "ИНН")]
        [RegularExpression(@"^[0-9]{10,16}$", ErrorMessage = "Неверный формат, не менее 10 цифр")]
        public string customer_inn { get; set; }
        [Display(Name = "Идентификатор")]
        [RegularExpression(@"^[0-9]{14}$", ErrorMessage = "Неверный формат (14 цифр)")]
        public string customer_identifier { get; set; }
        [Display(Name = "Адрес")]
        [StringLength(255, ErrorMessage = "Превышен лимит 255 символов")]
        public string customer_address { get; set; }
        [Display(Name = "КПП")]
        [RegularExpression(@"^[0-9]{9}$", ErrorMessage = "Неверный формат (9 цифр)")]
        public string customer_kpp { get; set; }
        [Display(Name = "Серия")]
        public string series_name { get; set; }
        [Display(Name = "Тип производства")]
        public byte order_type { get; set; }
        /// <summary>
        /// Only 0 gives the own-production label; every other value, such as 1 or 255, gives the
        /// custom-order label.
        /// </summary>
        public string view_order_type { get { return order_type==0 ? "Собственное" : "Заказное"; } }
        /// <summary>
        /// Both checks must pass: an empty GTIN fails Required, and something like "123" fails the
        /// 14-digit pattern.
        /// </summary>
        [Required(ErrorMessage = "Обязательное поле")]
        [Display(Name = "GTIN")]
        [RegularExpression(@"^[0-9]{14}$", ErrorMessage = "Неверный формат (ожидается 14 цифр)")]
        public string product_gtin { get; set; }
        /// <summary>
        /// Range runs only when a form is validated, so an object filled in code can still hold 0.
        /// That is why sn_ok_percentage and sn_nok_percentage test sn_amount &gt; 0 before
        /// dividing.
        /// </summary>
        [Required(ErrorMessage = "Обязательное поле")]
        [Display(Name = "Количество")]
        [Range(1, 1000000, ErrorMessage = "Укажите значение от 1 до 1000000")]
        public int sn_amount { get; set; }
        [Display(Name = "Префикс")]
        [StringLength(4, ErrorMessage = "Превышен лимит 4 символа")]
        public string sn_prefix { get; set; }
        [Display(Name = "Постфикс")]
        [StringLength(4, ErrorMessage = "Превышен лимит 4 символа")]
        public string sn_postfix { get; set; }
        [Display(Name = "Срок хранения")]
        public int product_shelf_life { get; set; }
        [Display(Name = "Срок годности")]
        public string product_expiry_date { get; set; }
        [Display(Name = "Дата производства")]
        public string production_date { get; set; }
        [Display(Name = "Серия")]
        public string batch_serial { get; set; }
        [Display(Name = "Длина СН серии")]
        [Range(6, 14, ErrorMessage = "6-14")]
        public byte? batch_serial_length { get; set; }
        [Display(Name = "Префикс СН серии")]
        public string batch_serial_prefix { get; set; }
        public int? batch_id { get; set; }
        [Display(Name = "Номенклатура")]
        [StringLength(255, ErrorMessage = "Превышен лимит 255 символов")]
        public string product_name { get; set; }
        public string user_login { get; set; }
        [Display(Name = "Создал")]
        public string user_name { get; set; }
        public string user_id { get; set; }
        public string progress_class
        {
            get
            {
                // Only statuses 3 and 7 get the "active" class; every other status yields an empty
                // string.
                if (status == 3 || status == 7)
                    return "active";
                else
                    return "";
            }
        }
        public short? progress { get; set; }
        [Display(Name = "Алфавит")]
        public byte? alphabet { get; set; }
        [Display(Name = "Буквы")]
        public byte? letters { get; set; }
        public System.Web.Mvc.SelectList AlphabetList { get; set; }
        public System.Web.Mvc.SelectList LettersList { get; set; }
        /// <summary>
        /// This is a field, not a property, and MVC's default binder sets only properties, so
        /// posted form data never fills this list.
        /// </summary>
        public List<SelectListItem> articleList;
        [Display(Name = "ТН ВЭД")]
        public string product_tnved { get; set; }
        public int? equipment_id { get; set; }
        [Display(Name = "Оборудование")]
        public string equipment_name { get; set; }
        [Display(Name = "Артикул")]
        public string article { get; set; }
        [Display(Name = "Дата")]
        public string batch_create_date { get; set; }

        [Display(Name = "Заказ")]
        public string order_name { get; set; }
        [Display(Name = "Не использовано")]
        public int? sn_unassigned { get; set; }
        [Display(Name = "Отпечатано")]
        public int? sn_ok { get; set; }
        public string sn_ok_percentage {
            get
            {
                string output = "";
                // Returns an empty string when there is nothing to compute, that is when sn_amount
                // is 0 or less or sn_ok is null.
                if (sn_amount > 0)
                    if (sn_ok != null)
                    {
                        // Dividing as doubles avoids integer division, and the cast truncates: 999
                        // printed of 1000 gives 99.9, shown as "99%".
                        int percentage = (int)((double)sn_ok.Value / (double)sn_amount * 100);
                        // Caps overprinting at 100%: 1100 printed of 1000 would otherwise show
                        // 110.
                        if (percentage > 100)
                            percentage = 100;
                        output = percentage + "%";
                    }
                return output;
            }
        }
        [Display(Name = "Упаковано")]
        public int? sn_packed { get; set; }
        public string sn_packed_percentage
        {
            get
            {
                string output = "";
                // This getter checks only sn_packed before dividing by sn_amount; it then caps at
                // 100 like the printed and defect getters.
                if (sn_packed != null && sn_packed > 0)
                {
                    int percentage = (int)((double)sn_packed.Value / (double)sn_amount * 100);
                    if (percentage > 100)
                        percentage = 100;
                    output = percentage + "%";
                }
                return output;
            }
        }
        [Display(Name = "Брак")]
        public int? sn_nok { get; set; }
        public string sn_nok_percentage
        {
            get
            {
                string output = "";
                if (sn_amount > 0)
                    if (sn_nok != null)
                    {
                        // Same steps as sn_ok_percentage: 37 defects of 1000 gives 3.7, truncated
                        // to "3%".
                        int percentage = (int)((double)sn_nok.Value / (double)sn_amount * 100);
                        if (percentage > 100)
                            percentage = 100;
                        output = percentage + "%";
                    }
                return output;
            }
        }
        public int sn_generated_amount { get; set; }
        public string sn_unassigned_percentage
        {
            get
            {
                string output = "";
                // Divides by sn_generated_amount, not sn_amount, and applies no 100% cap. For
                // example, 30 unassigned of 200 generated gives "15%".
                if (sn_generated_amount > 0)
                    if (sn_unassigned != null)
                    {
                        output = (int)((double)sn_unassigned.Value / (double)sn_generated_amount * 100) + "%";
                    }
                return output;
            }
        }
        [Display(Name = "Отпечатано")]
        public int? wrapper_ok { get; set; }
        [Display(Name = "Отпечатано")]
        public int? case_ok { get; set; }
        [Display(Name = "Отпечатано")]
        public int? pallet_ok { get; set; }
        [Display(Name = "Бандероли")]
        public int? wrapper_amount { get; set; }
        [Display(Name = "Гофрокоробы")]
        public int? case_amount { get; set; }
        [Display(Name = "Паллеты")]
        public int? pallet_amount { get; set; }

        public string wrapper_ok_percentage {
            get {
                string output = "";
                // The comparison is lifted, so a null wrapper_amount makes the test false and
                // yields an empty string. There is no cap, so 120 printed of 100 shows "120%".
                // case_ok_percentage and pallet_ok_percentage follow the same steps.
                if (wrapper_amount > 0 && wrapper_ok != null)
                {
                    output = (int)((double)wrapper_ok / wrapper_amount * 100) + "%";
                }
                return output;
            }
        }
        public string case_ok_percentage
        {
            get
            {
                string output = "";
                if (case_amount > 0 && case_ok != null)
                {
                    output = (int)((double)case_ok / case_amount * 100) + "%";
                }
                return output;
            }
        }
        public string case_ok_text {
            get
            {
                string rslt = "-";
                // Shows a dash when no cases are planned (null or 0). Otherwise it shows the
                // printed count, with a null count shown as "0". wrapper_ok_text and
                // pallet_ok_text do the same for their levels.
                if (case_amount > 0)
                {
                    rslt = case_ok == null ? "0" : "" + case_ok;
                }
                return rslt;
            }
        }
        public string case_rest
        {
            get
            {
                string rslt = "-";
                if (case_amount > 0)
                {
                    // Remaining = planned minus printed. With 40 planned and 15 printed it gives
                    // "25"; with nothing printed yet it gives "40". Printing more than planned
                    // gives a negative number. wrapper_rest and pallet_rest work the same way.
                    rslt = case_ok == null ? "" + case_amount : "" + (case_amount - case_ok);
                }
                return rslt;
            }
        }
        public string wrapper_rest
        {
            get
            {
                string rslt = "-";
                if (wrapper_amount > 0)
                {
                    rslt = wrapper_ok == null ? "" + wrapper_amount : "" + (wrapper_amount - wrapper_ok);
                }
                return rslt;
            }
        }
        public string pallet_rest
        {
            get
            {
                string rslt = "-";
                if (pallet_amount > 0)
                {
                    rslt = pallet_ok == null ? "" + pallet_amount : "" + (pallet_amount - pallet_ok);
                }
                return rslt;
            }
        }
        public string wrapper_ok_text
        {
            get
            {
                string rslt = "-";
                if (wrapper_amount > 0)
                {
                     rslt = wrapper_ok == null ? "0" : "" + wrapper_ok;
                }
                return rslt;
            }
        }
        public string pallet_ok_text
        {
            get
            {
                string rslt = "-";
                if (pallet_amount > 0)
                {
                    rslt = pallet_ok == null ? "0" : "" + pallet_ok;
                }
                return rslt;
            }
        }
        public string pallet_ok_percentage
        {
            get
            {
                string output = "";
                if (pallet_amount > 0 && pallet_ok != null)
                {
                    output = (int)((double)pallet_ok / pallet_amount * 100) + "%";
                }
                return output;
            }
        }
        [Display(Name = "Загружено из 1С")]
        public bool? from_erp { get; set; }
        public int? from_erp_id { get; set; }
        [Display(Name = "Сгенерировать автоматически")]
        public bool generate_order_name { get; set; }
        public string batch_user_name { get; set; }
        [Display(Name = "Дополнительные номера для компенсации брака, %")]
        public int? sn_extra { get; set; }
        [Display(Name = "Остановить печать при достижении объема заказа")]
        public bool auto_stop { get; set; }
        [Display(Name = "Тип ошибки")]
        public string error_type { get; set; }
        [Display(Name = "Описание")]
        public string error_text { get; set; }
        public int? wrapper_size { get; set; }
        public int? case_size { get; set; }
        public int? pallet_size { get; set; }
    }
}
