/*
 * Holds the company-wide defaults edited on a settings form: company details, the TN VED code,
 * serial-number prefix, postfix and alphabet, the batch serial format, the date format, the GS1
 * prefix, an API key, and switches for automatic ERP sending and extra serial numbers. All
 * validation comes from data annotations; the class has no computed values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace Solrifen.WEB.Demo.Models
{
    public class SettingsViewModel
    {
        [Key]
        public int setting_id { get; set; }
        [Display(Name = "Название компании")]
        [StringLength(128, ErrorMessage = "Превышен лимит 128 символов")]
        public string company_name { get; set; }
        [Display(Name = "Адрес компании")]
        [StringLength(255, ErrorMessage = "Превышен лимит 255 символов")]
        public string company_address { get; set; }
        [Display(Name = "ИНН компании")]
        [RegularExpression(@"^[0-9]{10,16}$", ErrorMessage = "Неверный формат (не менее 10 цифр)")]
        public string company_inn { get; set; }
        [Display(Name = "Идентификатор")]
        public string company_id { get; set; }

        /// <summary>
        /// Must be present and exactly 4 digits: an empty value fails Required, while "12345" or
        /// "12a4" fails the pattern.
        /// </summary>
        [Required(ErrorMessage = "Обязательное поле")]
        [Display(Name = "Код ТН ВЭД")]
        [RegularExpression(@"^[0-9]{4}$", ErrorMessage = "Неверный формат (ожидается 4 цифы)")]
        public string tnved { get; set; }
        [Display(Name = "Префикс")]
        [StringLength(4, ErrorMessage = "Превышен лимит 4 символа")]
        public string sn_prefix { get; set; }
        [Display(Name = "Постфикс")]
        [StringLength(4, ErrorMessage = "Превышен лимит 4 символа")]
        public string sn_postfix { get; set; }
        [Display(Name = "Алфавит")]
        public byte? alphabet { get; set; }
        [Display(Name = "Буквы")]
        public byte? letters { get; set; }
        /// <summary>
        /// Same 6–14 range as the production form, but typed int? here; null passes.
        /// </summary>
        [Display(Name = "Длина СН серии")]
        [Range(6, 14, ErrorMessage = "6-14")]
        public int? batch_serial_length { get; set; }
        [Display(Name = "Префикс СН серии")]
        public string batch_serial_prefix { get; set; }
        [Display(Name = "Формат дат")]
        public byte? expiry_date_format { get; set; }
        /// <summary>
        /// Accepts 7 to 10 digits, so "1234567" passes and "123456" fails; an empty value passes.
        /// </summary>
        [Display(Name = "GS1 префикс")]
        [RegularExpression(@"^[0-9]{7,10}$", ErrorMessage = "Неверный формат (допускается от 7 до 10 цифр)")]
        public string gs1_prefix { get; set; }
        [Display(Name = "ФИАС API-ключ")]
        public string fias_api_key { get; set; }
        [Display(Name = "Автоматическая отправка данных о произведенных паллетах")]
        public bool send_completed_pallet_to_erp { get; set; }
        [Display(Name = "Автоматическая отправка дополнительных серийнных номеров")]
        public bool auto_send_additional_sns { get; set; }
        /// <summary>
        /// Range accepts 1 through 99 and lets null through, so a blank value is valid whatever
        /// auto_send_additional_sns is set to.
        /// </summary>
        [Display(Name = "Минимальный % серийнных номеров")]
        [Range(1, 99, ErrorMessage = "1-99")]
        public int? remainder_for_send_additional_sns { get; set; }
    }
}
