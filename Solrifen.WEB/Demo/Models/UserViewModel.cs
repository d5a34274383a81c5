/*
 * Carries a user account between account forms and lists. Annotations require first name, last
 * name, login and password, and cap their lengths along with those of the middle name, position
 * and e-mail. Two read-only properties build display values from role_id and active: a panel CSS
 * class and an active or inactive label.
 */
using System.ComponentModel.DataAnnotations;

namespace Solrifen.WEB.Demo.Models
{
    public class UserViewModel
    {
        [Key]
        public int user_id { get; set; }

        [Display(Name = "Имя")]
        [Required(ErrorMessage = "Обязательное поле")]
        [StringLength(48, ErrorMessage = "Превышен лимит 48 символов")]
        public string first_name { get; set; }

        [Display(Name = "Фамилия")]
        [Required(ErrorMessage = "Обязательное поле")]
        [StringLength(48, ErrorMessage = "Превышен лимит 48 символов")]
        public string last_name { get; set; }

        [Display(Name = "Отчество")]
        [StringLength(48, ErrorMessage = "Превышен лимит 48 символов")]
        public string middle_name { get; set; }

        [Display(Name = "Роль")]
        public int role_id { get; set; }

        [Display(Name = "Логин")]
        [Required(ErrorMessage = "Обязательное поле")]
        [StringLength(32, ErrorMessage = "Превышен лимит 32 символа")]
        public string login { get; set; }

        /// <summary>
        /// Required, so validating this model fails whenever the password is empty; StringLength
        /// allows at most 32 characters.
        /// </summary>
        [Display(Name = "Пароль")]
        [Required(ErrorMessage = "Обязательное поле")]
        [StringLength(32, ErrorMessage = "Превышен лимит 32 символа")]
        public string password { get; set; }

        [Display(Name = "Активен")]
        public bool active { get; set; }

        [Display(Name = "Должность")]
        [StringLength(255, ErrorMessage = "Превышен лимит 255 символов")]
        public string position { get; set; }

        /// <summary>
        /// EmailAddress lets null through, so the e-mail is optional. A non-empty value must have
        /// an address shape and fit in 128 characters.
        /// </summary>
        [Display(Name = "Эл.почта")]
        [EmailAddress(ErrorMessage = "Некорректный формат e-mail")]
        [StringLength(128, ErrorMessage = "Превышен лимит 128 символов")]
        public string email { get; set; }

        [Display(Name = "Роль")]
        public string role_name { get; set; }

        /// <summary>
        /// Inactive users always get "hgrey", whatever their role. Active users get "hred" for role
        /// 1, "hgreen" for role 2, and "hyellow" for any other role id, including 0.
        /// </summary>
        public string panel_color { get {
                if (role_id==1)
                {
                    if (!active)
                        return "hgrey";
                    return "hred";
                }
                else if (role_id == 2)
                {
                    if (!active)
                        return "hgrey";
                    return "hgreen";
                }
                else
                {
                    if (!active)
                        return "hgrey";
                    return "hyellow";
                }
            } }

        public string active_text {
            get {
                if (!active) return "Не активен";
                return "Активен";
            }
        }
    }
}
