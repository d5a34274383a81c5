/*
 * Describes a destruction operation and inherits the empty WarehouseBasicVewModel base. It holds
 * the operation's header fields and derives status text and colour through
 * WarehouseOperationsStatus. Its constructor builds a drop-down of every DestructionMethod value,
 * whose posted choice binds to destruction_method.
 */
using Solrifen.BLL.Logic;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Solrifen.WEB.Models
{
    public class WarehouseDestructionViewModel : WarehouseBasicVewModel
    {
        /// <summary>
        /// The constructor runs on every construction, including when model binding creates the
        /// instance on a post. So TypeList is filled again whenever a form is redisplayed.
        /// </summary>
        public WarehouseDestructionViewModel()
        {
            user_id = 0;
            id = 0;
            user_name = "";
            status = 0;

            TypeList = new List<SelectListItem>();
            
            // Enum.GetValues returns members sorted by the unsigned magnitude of their values, so
            // the drop-down follows numeric order rather than declaration order.
            var arr = System.Enum.GetValues(typeof(DestructionMethod.eType))
                .Cast<DestructionMethod.eType>().ToList();
            
            arr.ForEach(x =>
            {
                // Each option's Value is the enum's integer as text, e.g. a member with value 2
                // posts back "2", which binds to the int destruction_method.
                TypeList.Add(new SelectListItem
                {
                    Value = ((int)x).ToString(),
                    Text = DestructionMethod.Description(x)
                });
            });
        }

        // ID
        public int id { get; set; }

        // Статус
        public int status { get; set; }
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

        // Исполнитель
        public int user_id { get; set; }
        [Display(Name = "Выполнил")]
        public string user_name { get; set; }

        // Источник
        public string source_url { get; set; }   // ссылка
        public int source_id { get; set; }   // id
        public string source_text { get; set; }   // имя источника

        // Способ уничтожения
        [Display(Name = "Способ уничтожения")]
        public int destruction_method { get; set; }
        /// <summary>
        /// Getter-only, so only the constructor fills it and model binding never replaces it; the
        /// user's choice lives in destruction_method.
        /// </summary>
        public List<SelectListItem> TypeList { get; }
    }
}
