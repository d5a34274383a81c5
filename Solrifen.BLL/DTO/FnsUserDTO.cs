using System;
using System.Collections.Generic;

namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// A tax-service account. The user2group list starts out empty, and both flags start false.
    /// </summary>
    public class FnsUserDTO:AbstractDTO
    {
        public FnsUserDTO()
        {
            user2group = new List<FnsGroup2UserDTO>();
            is_test = false;
            is_default = false;
        }
        public int id { get; set; }

        /// <summary>
        /// The codes skip 1, so a value of 1 matches none of the listed client types.
        /// </summary>
        public int type { get; set; }//Тип клиента: ЮЛ - 0, ФЛ - 2, ИП - 3

        public string username { get; set; }

        /// <summary>
        /// What this password unlocks depends on type, as the comment beside it describes.
        /// </summary>
        public string password { get; set; }//для ЮЛ - пароль от клиента МЧД, для ИП - пароль от сертификата, для ФЛ - пароль от ЛК ФЛ ФНС

        public string certificate { get; set; }//Только для ИП

        public string first_name { get; set; }//Только для ИП

        public string last_name { get; set; }//Только для ИП

        public string middle_name { get; set; }//Только для ИП

        public string user_id { get; set; }//Идентификатор аутентифицированного пользователя

        public int status { get; set; }//Cтатус участника РМ:
	                                   // 0 - неоплаченный,
	                                   // 1 - оплаченный,
	                                   //2 - заблокированный

        public string auth_response { get; set; }//Ответ на последнюю попытку аутентификации

        public string fns_error { get; set; }

        public bool is_test { get; set; }//Это УЗ для тестового контора

        public bool is_default { get; set; }//Флаг, указывающий на то, что это тестовая УЗ, которая используется по умолчанию

        public bool active { get; set; }

        public DateTime date { get; set; }

        public int owner_id { get; set; }
       
        public int system_user_id { get; set; }

        public string owner_name { get; set; }

        public string email { get; set; }

        public string token { get; set; }

        /// <summary>
        /// Together with auth_timeout, this likely bounds how long token remains valid. Neither
        /// value is checked in this class.
        /// </summary>
        public DateTime auth_date { get; set; }

        public int auth_timeout { get; set; }

        public List<FnsGroup2UserDTO> user2group { get; set; }

        public UserDTO user { get; set; }
    }
}
