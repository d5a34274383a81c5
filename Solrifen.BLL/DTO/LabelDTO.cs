using System;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Label template: name, template body, last edit time and a preview image.
    /// </summary>
    public class LabelDTO : AbstractDTO
    {
        /// <summary>
        /// Record identifier of the label.
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// Имя этикетки
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Сама этикетка
        /// </summary>
        public string data { get; set; }

        /// <summary>
        /// Последнее изменение
        /// </summary>
        public DateTime? edit_date { get; set; }

        /// <summary>
        /// Картинка для редактора этикеток
        /// </summary>
        public byte[] preview { get; set; }
    }
}
