/*
 * Describes a line's connection state and current order, and turns a numeric order status into
 * display text through the eStatus codes.
 */
namespace Solrifen.Protocol.Logic
{
    public class LineStatus
    {
        public enum eStatus
        {
            New = 0,
            Finished = 1,
            Running = 2,
            RunningTestMode = 3,
            Suspended = 4,
            Sealed = 5
        }

        public bool IsConnected { get; set; }

        public string OrderName { get; set; }

        public int? OrderStatus { get; set; }

        /// <summary>
        /// Casts the int to eStatus and picks a fixed text; null, Finished (1) and any number
        /// outside 0 to 5 give an empty string, while 4, for example, gives the Suspended text.
        /// </summary>
        public static string GetDescription(int? status)
        {
            string result = "";

            if (status.HasValue)
            {
                switch ((eStatus)status.Value)
                {
                    case eStatus.New: result = "Новое"; break;
                    case eStatus.Running: result = "Исполняется"; break;
                    case eStatus.RunningTestMode: result = "Тестовый режим"; break;
                    case eStatus.Suspended: result = "Отложено"; break;
                    case eStatus.Sealed: result = "Sealed"; break;
                    default: break;
                }
            }

            return result;
        }
    }
}
