/*
 * Describes a return operation: header fields, the recipient's name, address and tax identifiers,
 * a reason text and the list of selected items. It derives from the empty WarehouseBasicVewModel
 * base and computes status text and colour from status through WarehouseOperationsStatus.
 */
using Solrifen.BLL.Logic;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace Solrifen.WEB.Models
{
    public class WarehouseReturnViewModel : WarehouseBasicVewModel
    {
        /// <summary>
        /// A new record gets id 0, status 0, user 0, an empty user name and an empty, non-null
        /// items list, so a view can enumerate items at once.
        /// </summary>
        public WarehouseReturnViewModel()
        {
            user_id = 0;
            id = 0;
            user_name = "";
            status = 0;

            items = new List<WarehouseSelectedItemViewModel>();
        }

        // ID
        public int id { get; set; }

        // Статус
        public int status { get; set; }
        /// <summary>
        /// Read-only and recomputed on every access; only the numeric status is stored or bound.
        /// </summary>
        [Display(Name = "Статус")]
        public string status_text => WarehouseOperationsStatus.Description(status);
        public string status_color => WarehouseOperationsStatus.Color(status);

        // Дата
        [Display(Name = "Дата")]
        public string date { get; set; }

        // Исполнитель
        public int user_id { get; set; }
        [Display(Name = "Выполнил")]
        public string user_name { get; set; }

        // Получатель
        [Display(Name = "Название")]
        public string customer_name { get; set; }

        [Display(Name = "Адрес")]
        public string customer_address { get; set; }

        /// <summary>
        /// ИНН and КПП are strings, not numbers, so leading zeros survive binding and display.
        /// </summary>
        [Display(Name = "ИНН")]
        public string customer_inn { get; set; }

        [Display(Name = "Идентификатор")]
        public string customer_identifier { get; set; }

        [Display(Name = "КПП")]
        public string customer_kpp { get; set; }

        // ФОРМА СОБСТВЕННОСТИ
        public int? counterparty_form { get; set; }

        // Источник
        public string source_url { get; set; }   // ссылка
        public int source_id { get; set; }   // id
        public string source_text { get; set; }   // имя источника

        // Причина
        [Display(Name = "Причина")]
        public string reason { get; set; }

        // Элементы
        public List<WarehouseSelectedItemViewModel> items { get; set; }
    }
}
