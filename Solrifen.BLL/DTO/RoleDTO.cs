namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Класс DTO создан для сериализации данных таблицы [MIS.role], в которой хранятся данные ролей
    /// пользователей существующих в системе
    /// Роль пользователя
    /// </summary>
    public class RoleDTO
    {
        /// <summary>
        /// Role record identifier and name.
        /// </summary>
        public int role_id { get; set; }

        /// <summary>
        /// Name of the role.
        /// </summary>
        public string role_name { get; set; }
    }
}
