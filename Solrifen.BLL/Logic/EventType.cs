/*
 * Gives a Russian label and a text-* CSS class for an event type. Here the enum overload of
 * Description converts to int and the int overload does the switch, which is the reverse of the
 * other helpers.
 */
namespace Solrifen.BLL.Logic
{
    public static class EventType
    {
        public enum eType
        {
            Info = 0,
            Warning = 1,
            Error = 2,
            Terminal = 3
        }

        public static string Description(eType type)
        {
            return Description((int)type);
        }

        public static string Description(int type)
        {
            string retVal = "";

            // Terminal (3) has no case in this switch or in the Color switch, so it yields an
            // empty label and an empty class, the same as any unknown value.
            switch ((eType)type)
            {
                case eType.Info:
                    retVal = "Информация";
                    break;
                case eType.Warning:
                    retVal = "Предупреждение";
                    break;
                case eType.Error:
                    retVal = "Ошибка";
                    break;
            }

            return retVal;
        }

        public static string Color(int type)
        {
            string retVal = "";

            switch ((eType)type)
            {
                case eType.Info:
                    retVal = "text-info";
                    break;
                case eType.Warning:
                    retVal = "text-warning";
                    break;
                case eType.Error:
                    retVal = "text-danger";
                    break;
            }

            return retVal;
        }
    }
}
