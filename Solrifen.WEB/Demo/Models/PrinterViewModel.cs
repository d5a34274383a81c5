/*
 * Printer form model whose attributes drive validation: the name is required and capped at 32
 * characters, ip must be four dot-separated groups of one to three digits, and port is required.
 */
using System.ComponentModel.DataAnnotations;

namespace Solrifen.WEB.Demo.Models
{
    public class PrinterViewModel
    {
        public int printer_id { get; set; }

        [Display(Name = "Тип")]
        public byte printer_type { get; set; }

        [Display(Name = "Название")]
        [Required(ErrorMessage = "Обязательное поле")]
        [StringLength(32, ErrorMessage = "Превышен лимит 32 символа")]
        public string printer_name { get; set; }

        [Display(Name = "IP-адрес")]
        [Required(ErrorMessage = "Обязательное поле")]
        [RegularExpression(@"^(?:[0-9]{1,3}\.){3}[0-9]{1,3}$")]
        public string ip { get; set; }

        [Display(Name = "Порт")]
        [Required(ErrorMessage = "Обязательное поле")]
        public int port { get; set; }
    }
}
