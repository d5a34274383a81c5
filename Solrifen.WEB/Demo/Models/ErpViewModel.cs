/*
 * Holds an ERP connection's settings for editing. Name and service URL are required, while login
 * and password are optional and capped at 32 characters. erp_type is stored as a byte, and
 * view_type turns it into a readable label through ErpType each time it is read.
 */
using System.ComponentModel.DataAnnotations;
using Solrifen.BLL.Logic;

namespace Solrifen.WEB.Demo.Models
{
    public class ErpViewModel
    {
        [Key]
        public int erp_id { get; set; }

        [Display(Name = "Название")]
        [Required(ErrorMessage = "Обязательное поле")]
        [StringLength(50, ErrorMessage = "Превышен лимит 50 символов")]
        public string erp_name { get; set; }

        [Display(Name = "Web-сервис")]
        [Required(ErrorMessage = "Обязательное поле")]
        [StringLength(255, ErrorMessage = "Превышен лимит 255 символов")]
        public string url { get; set; }

        [Display(Name = "Логин")]
        [StringLength(32, ErrorMessage = "Превышен лимит 32 символа")]
        public string login { get; set; }

        [Display(Name = "Пароль")]
        [StringLength(32, ErrorMessage = "Превышен лимит 32 символа")]
        public string password { get; set; }

        [Display(Name = "Тип")]
        public byte erp_type { get; set; }

        /// <summary>
        /// Computed only; without a setter it is not filled from posted form data.
        /// </summary>
        public string view_type { get { return ErpType.GetDescription(erp_type); } }
    }
}
