/*
 * Carries sign-in form input. Both credentials are required, and the password is rendered as a
 * masked field.
 */
using System.ComponentModel.DataAnnotations;

namespace Solrifen.WEB.Demo.Models
{
    public class LoginViewModel
    {
        [Required]
		[Display(Name = "Пользователь")]
		public string UserName { get; set; }

        [Required]
        [DataType(DataType.Password)]
		[Display(Name = "Пароль")]
		public string Password { get; set; }

		[Display(Name = "Запомнить пароль")]
		public bool RememberMe { get; set; }

		/// <summary>
		/// New instances start with fixed credentials filled in, so the form opens pre-populated.
		/// </summary>
		public LoginViewModel()
		{
			UserName = "demo_user";
			Password = "PASSWORD_PLACEHOLDER";
		}
    }
}
