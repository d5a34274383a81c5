/*
 * Holds license details for display, along with a file uploaded for processing and a flag for the
 * outcome.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Solrifen.WEB.Demo.Models
{
    public class LicenseViewModel
    {
        [Key][Display(Name = "Название компании")]
        public string company_name { get; set; }
        
        [Display(Name = "Адрес компании")]
        public string company_address { get; set; }

        [Display(Name = "ИНН компании")]
        
        public string company_inn { get; set; }

        [Display(Name = "Уникальный ключ")]
        public string personal_key { get; set; }

        [Display(Name = "Срок действия")]
        
        public string valid_till { get; set; }

        /// <summary>
        /// Filled from a file field in a multipart form post; null when no file is sent.
        /// </summary>
        public HttpPostedFileBase file { get; set; }

        [Display(Name = "Статус лицензии")]
        
        public string status { get; set; }

        /// <summary>
        /// Set by the code that processes the upload.
        /// </summary>
        public bool result { get; set; }
    }
}
