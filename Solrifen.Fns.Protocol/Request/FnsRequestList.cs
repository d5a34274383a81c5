namespace Solrifen.Fns.Protocol.Request
{
    /// <summary>
    /// Routes relative to the service root. The {0} and {1} placeholders take an id through
    /// string.Format, for example rights/{0} with 5 becomes rights/5.
    /// </summary>
    public static class FnsRequestList
    {
        /// <summary>
        /// Запрос митода AUTH
        /// </summary>
        public const string auth = "auth";

        /// <summary>
        /// Запрос митода savetoken
        /// </summary>
        public const string token = "token";

        /// <summary>
        /// Запрос на регистрацию пользователя 
        /// </summary>
        public const string user_resident = "registration/user_resident";

        public const string user_nonresident = "registration/user_nonresident";

        /// <summary>
        /// Запрос на регистрацию в информационной системе ОМС для аккаунтов без ЭЦП 
        /// </summary>
        public const string accounting_system = "registration/accounting_system";

        /// <summary>
        /// Запрос всех пользователей
        /// </summary>
        public const string users = "users";

        /// <summary>
        /// Запрос на отправку документа на тестовый портал.
        /// </summary>
        public const string documents_send = "documents/send";

        /// <summary>
        /// Создает группу.
        /// </summary>
        public const string rights_create_group = "rights/create_group";

        /// <summary>
        /// добавляет в выбранную группу пользователя с выбранным id.
        /// </summary>
        public const string rights_add_user = "rights/{0}/user_add";

        /// <summary>
        /// удаляет из выбранной группы пользователя с выбранным id
        /// </summary>
        public const string rights_delete_user = "rights/{0}/{1}";

        /// <summary>
        /// возвращает список всех групп.
        /// </summary>
        public const string rights_list = "rights/list";

        /// <summary>
        /// возвращает информацию о выбранной группе.
        /// </summary>
        public const string rights_about = "rights/about";

        /// <summary>
        /// удаляет выбранную группу.
        /// </summary>
        public const string rights_delete = "rights/{0}";

        /// <summary>
        /// This has the same pattern as rights_delete, so the HTTP method alone tells the two
        /// apart.
        /// </summary>
        public const string rights_update = "rights/{0}";

        public const string users_find = "users/find";

        /// <summary>
        /// This is the same route shape as user_delete but under documents, and it takes a document
        /// id.
        /// </summary>
        public const string documents_info = "documents/{0}";

        public const string documents_cancel = "documents/cancel";

        public const string documents_request = "documents/request/{0}";
        public const string documents_outcome = "documents/outcome";
        public const string documents_income = "documents/income";
        public const string documents_doc_size = "documents/doc_size";
        /// <summary>
        /// Used with documents_doc_size and documents_send_finished for a multi-step upload.
        /// </summary>
        public const string documents_send_large = "documents/send_large";

        public const string documents_send_finished = "documents/send_finished";

        public const string documents_download = "documents/download/{0}";

        /// <summary>
        /// Осуществляет выход пользователя из аккаунта.
        /// </summary>
        public const string logout = "auth/logout";

        /// <summary>
        /// Производит запрос на удаление пользователя.
        /// </summary>
        public const string user_delete = "users/{0}";
    }
}
