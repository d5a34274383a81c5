/*
 * Holds a user profile for editing: names, login, password, position, e-mail, role and active
 * flag, with length and format checks on the text fields.
 */
using System.ComponentModel.DataAnnotations;

namespace Solrifen.WEB.Demo.Models
{
	public class ProfileViewModel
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

		/// <summary>
		/// Optional, but when given it is held to the same 48-character limit as the first and last
		/// names.
		/// </summary>
		[Display(Name = "Отчество")]
		[StringLength(48, ErrorMessage = "Превышен лимит 48 символов")]
		public string middle_name { get; set; }

		[Display(Name = "Логин")]
		[Required(ErrorMessage = "Обязательное поле")]
		[StringLength(32, ErrorMessage = "Превышен лимит 32 символа")]
		public string login { get; set; }

		/// <summary>
		/// Has no validation attributes, so an empty or any-length password passes model validation
		/// here.
		/// </summary>
		[Display(Name = "Пароль")]
		public string password { get; set; }

		[Display(Name = "Должность")]
		[StringLength(255, ErrorMessage = "Превышен лимит 255 символов")]
		public string position { get; set; }

		/// <summary>
		/// EmailAddress lets null or empty values pass, so the e-mail is optional and only
		/// non-empty input is format-checked.
		/// </summary>
		[Display(Name = "Эл.почта")]
		[EmailAddress(ErrorMessage ="Некорректный формат e-mail")]
		[StringLength(128, ErrorMessage = "Превышен лимит 128 символов")]
		public string email { get; set; }

		/// <summary>
		/// Plain number with no range check; nothing here verifies it against existing roles.
		/// </summary>
		[Display(Name = "Роль")]
		public int role_id { get; set; }

		[Display(Name = "Активен")]
		public bool active { get; set; }
	}
}
