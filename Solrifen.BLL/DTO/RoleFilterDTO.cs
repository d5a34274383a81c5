namespace Solrifen.BLL.DTO
{
    /// <summary>
    /// Аннотация: Класс DTO создан для сериализации данных фильтра запроса по таблице MIS.role_name,
    /// в которой хранятся данные ролей пользователей существующих в системе
    /// Роль пользователя
    /// </summary>
    public class RoleFilterDTO : Interfaces.IFilterDTO
    {
        /// <summary>
        /// Поиск по названию роли
        /// </summary>
        public string RoleName { get; set; }
    }
}
