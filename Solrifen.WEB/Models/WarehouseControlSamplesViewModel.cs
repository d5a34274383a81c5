/*
 * Holds one sample-selection warehouse operation record: batch, amount, document, source and who
 * performed it. status_text and status_color are not stored; both are read from
 * WarehouseOperationsStatus using the numeric status each time they are accessed.
 */
using System.ComponentModel.DataAnnotations;
using Solrifen.BLL.Logic;

namespace Solrifen.WEB.Models
{
    /// <summary>
    /// Отбор образцов
    /// </summary>
    public class WarehouseControlSamplesViewModel
    {
        /// <summary>
        /// A new record gets status 0, user 0 and an empty user name, so it renders without nulls;
        /// the other strings stay null.
        /// </summary>
        public WarehouseControlSamplesViewModel()
        {
            status = 0;
            user_id = 0;
            user_name = "";
        }

        public int id { get; set; }

        public int user_id { get; set; }
        /// <summary>
        /// Has no setter, so model binding ignores it, and setting status changes both this and
        /// status_color.
        /// </summary>
        [Display(Name = "Статус")]
        public string status_text => WarehouseOperationsStatus.Description(status);

        public string status_color => WarehouseOperationsStatus.Color(status);

        [Display(Name = "Выполнил")]
        public string user_name { get; set; }

        [Display(Name = "Статус")]
        public int status { get; set; }

        // Серия
        public int? batch_id { get; set; }
        [Display(Name = "Серия")]
        public string batch_serial { get; set; }

        // Количество
        [Display(Name = "Количество")]
        public int? amount { get; set; }

        // Документ
        [Display(Name = "Номер документа")]
        public string doc_number { get; set; }

        /// <summary>
        /// Dates are kept as preformatted strings, not DateTime, so parsing and formatting happen
        /// wherever the model is filled or read.
        /// </summary>
        [Display(Name = "Дата")]
        public string doc_date { get; set; }

        [Display(Name = "Добавлено")]
        public string date { get; set; }

        // Источник
        public string source_url { get; set; }   // ссылка
        public int source_id { get; set; }   // id

        //Серия
        public string batch_url { get; set; }

        public string source_text { get; set; }   // имя источника
    }
}
