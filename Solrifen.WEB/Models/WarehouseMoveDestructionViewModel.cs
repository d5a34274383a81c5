/*
 * Describes a transfer-to-destruction operation: header fields, act number and date, recipient
 * details and address identifiers, plus the list of chosen items. The constructor prepares an
 * empty items list and a drop-down of all DestructionType values. Status text and colour are
 * derived from status through WarehouseOperationsStatus. The drop-down's option values are the
 * same DestructionType integers that each item's destruction_type holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Solrifen.BLL.Logic;

namespace Solrifen.WEB.Models
{
    public class WarehouseMoveDestructionViewModel : WarehouseBasicVewModel
    {
        /// <summary>
        /// status is not assigned here and keeps the int default of 0. items starts empty, not
        /// null, so a new record can be enumerated at once.
        /// </summary>
        public WarehouseMoveDestructionViewModel()
        {
            user_id = 0;
            id = 0;
            user_name = "";
            items = new List<WarehouseMoveDestructionSelectedItemViewModel>();

            TypeList = new List<SelectListItem>();

            // Values come back sorted by unsigned magnitude, so options follow numeric order. Each
            // option's Value is the integer as text, e.g. "1", matching an item's int
            // destruction_type.
            var arr = Enum.GetValues(typeof(DestructionType.eType)).Cast<DestructionType.eType>().ToList();

            arr.ForEach(x =>
            {
                TypeList.Add(new SelectListItem
                {
                    Value = ((int)x).ToString(),
                    Text = DestructionType.Description(x)
                });
            });
        }

        // ID
        public int id { get; set; }

        // Статус
        public int status { get; set; }
        /// <summary>
        /// Recomputed from status on each read; a posted value for it is ignored because there is
        /// no setter.
        /// </summary>
        [Display(Name = "Статус")]
        public string status_text => WarehouseOperationsStatus.Description(status);
        public string status_color => WarehouseOperationsStatus.Color(status);

        // Дата
        [Display(Name = "Дата")]
        public string date { get; set; }

        // Номер документа
        [Display(Name = "Номер документа")]
        public string doc_number { get; set; }

        // Дата документа
        [Display(Name = "Дата документа")]
        public string doc_date { get; set; }

        // Номер подтвержающего документа
        [Display(Name = "Номер акта")]
        public string act_number { get; set; }

        // Дата подтвержающего документа
        [Display(Name = "Дата акта")]
        public string act_date { get; set; }

        // Исполнитель
        public int user_id { get; set; }
        [Display(Name = "Выполнил")]
        public string user_name { get; set; }

        // Получатель
        [Display(Name = "Название")]
        public string customer_name { get; set; }

        [Display(Name = "Адрес")]
        public string customer_address { get; set; }

        [Display(Name = "ИНН")]
        public string customer_inn { get; set; }

        [Display(Name = "Идентификатор")]
        public string customer_identifier { get; set; }

        [Display(Name = "КПП")]
        public string customer_kpp { get; set; }

        // ADDRESS
        public string counterparty_fias_aoguid { get; set; }
        /// <summary>
        /// Address identifiers are plain strings; nothing here checks their format, so any text
        /// binds.
        /// </summary>
        public string counterparty_fias_houseguid { get; set; }
        public string counterparty_flat { get; set; }

        // ФОРМА СОБСТВЕННОСТИ
        public int? counterparty_form { get; set; }

        // Источник
        public string source_url { get; set; }   // ссылка
        public int source_id { get; set; }   // id
        public string source_text { get; set; }   // имя источника

        // Тип уничтожения
        public List<SelectListItem> TypeList { get; }

        // Элементы
        public List<WarehouseMoveDestructionSelectedItemViewModel> items { get; set; }
}
}
