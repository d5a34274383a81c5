/*
 * Maps stored numeric codes to display strings. Most static classes pair an enum with Description
 * methods that return Russian labels, and some add Color or ListColor methods that return CSS
 * class names. The int overloads just cast and forward to the enum overload, and a C# cast to an
 * enum never checks the value, so unknown codes reach the switch and get the fallback, which is an
 * empty string except in SerializationStatus. The methods keep no state and can be called in any
 * order. TaskStatus holds plain byte constants instead, and ZebraPrinterPort turns a type code
 * into a port number.
 */
using System.Threading.Tasks;

namespace Solrifen.BLL.Logic
{
    /// <summary>
    /// Status codes for repack documents, with a label and two CSS class names per status.
    /// </summary>
    public static class RepackStatus
    {
        /// <summary>
        /// Values are implicit, New = 0 and Done = 1; inserting or reordering members would change
        /// what each int code passed in means.
        /// </summary>
        public enum eStatus : int
        {
            New,
            Done,
        }

        /// <summary>
        /// The cast never fails, so a code such as 5 reaches the enum overload and comes back as an
        /// empty string.
        /// </summary>
        public static string Description(int status)
        {
            return Description((eStatus)status);
        }

        public static string Description(eStatus status)
        {
            string result = "";
            switch (status)
            {
                case RepackStatus.eStatus.New: result = "Новое"; break;
                case RepackStatus.eStatus.Done: result = "Выполено"; break;
            }
            return result;
        }

        /// <summary>
        /// Returns repack-new or repack-done; ListColor below returns the repack-list-* pair for
        /// the same codes.
        /// </summary>
        public static string Color(int status)
        {
            return Color((eStatus)status);
        }

        public static string ListColor(int status)
        {
            return ListColor((eStatus)status);
        }

        public static string Color(eStatus val)
        {
            string result = "";
            switch (val)
            {
                case RepackStatus.eStatus.New: result = "repack-new"; break;
                case RepackStatus.eStatus.Done: result = "repack-done"; break;
            }
            return result;
        }

        public static string ListColor(eStatus val)
        {
            string result = "";
            switch (val)
            {
                case RepackStatus.eStatus.New: result = "repack-list-new"; break;
                case RepackStatus.eStatus.Done: result = "repack-list-done"; break;
            }
            return result;
        }

    }

    /// <summary>
    /// Purpose codes for retrieval, numbered explicitly from 0 to 5 so the numbers do not depend on
    /// member order.
    /// </summary>
    public static class RetrievePurpose
    {
        public enum eType : int
        {
            ControlQuality = 0, 
            ControlRequirements = 1, 
            Other = 2,
            Normal = 3,
            Decommissioning = 4,
            SelfWriting = 5
        }

        /// <summary>
        /// Casts and forwards; e.g. 1 gives the ControlRequirements label.
        /// </summary>
        public static string Description(int type)
        {
            return Description((eType)type);
        }

        public static string Description(eType type)
        {
            string result = "";
            // Labels exist for codes 0, 1 and 2; any other code returns an empty string.
            switch (type)
            {
                case RetrievePurpose.eType.ControlQuality: result = "Контроль качества"; break;
                case RetrievePurpose.eType.ControlRequirements: result = "Контроль соответствия"; break;
                case RetrievePurpose.eType.Other: result = "Другое"; break;
            }
            return result;
        }
    }

    /// <summary>
    /// Serialization states New = 0 through Failed = 4. Both methods take the code as a byte, the
    /// same type as BatchDTO.batch_status and CaseDTO.status.
    /// </summary>
    public static class SerializationStatus
    {
        public enum eStatus : int
        {
            New,
            Enqueued,
            InProgress,
            Done,
            Failed,
        }

        /// <summary>
        /// Starts from a fallback text instead of an empty string, so a code outside 0–4, e.g. 9,
        /// still shows that text.
        /// </summary>
        public static string Description(byte val)
        {
            string result = "Не определен";
            switch ((eStatus)val)
            {
                case SerializationStatus.eStatus.New: result = "Новое"; break;
                case SerializationStatus.eStatus.Enqueued: result = "В очереди"; break;
                case SerializationStatus.eStatus.InProgress: result = "Исполняется"; break;
                case SerializationStatus.eStatus.Done: result = "Выполнено"; break;
                case SerializationStatus.eStatus.Failed: result = "Ошибка"; break;
            }
            return result;
        }

        /// <summary>
        /// Enqueued, InProgress, Done and Failed map to text-warning, text-info, text-success and
        /// text-danger; a code outside 0–4 keeps the initial text.
        /// </summary>
        public static string Color(byte val)
        {
            string result = "Не определен";
            switch ((eStatus)val)
            {
                case SerializationStatus.eStatus.New: result = "Новое"; break;
                case SerializationStatus.eStatus.Enqueued: result = "text-warning"; break;
                case SerializationStatus.eStatus.InProgress: result = "text-info"; break;
                case SerializationStatus.eStatus.Done: result = "text-success"; break;
                case SerializationStatus.eStatus.Failed: result = "text-danger"; break;
            }
            return result;
        }
    }

    /// <summary>
    /// Shipment states New = 0, Done = 1 and Cancelled = 2, with the same method set as
    /// RepackStatus but shipment-* class names.
    /// </summary>
    public static class ShipmentStatus
    {
        public enum eStatus : int
        {
            New,
            Done,
            Cancelled,
        }

        public static string Description(int status)
        {
            return Description((eStatus)status);
        }

        public static string Description(eStatus status)
        {
            string result = "";
            // Only New and Done are matched, so Cancelled (2) and unknown codes give an empty
            // string; the same holds in Color and ListColor.
            switch (status)
            {
                case ShipmentStatus.eStatus.New: result = "Новое"; break;
                case ShipmentStatus.eStatus.Done: result = "Выполено"; break;
            }
            return result;
        }

        public static string Color(int status)
        {
            return Color((eStatus)status);
        }

        public static string ListColor(int status)
        {
            return ListColor((eStatus)status);
        }

        public static string Color(eStatus val)
        {
            string result = "";
            switch (val)
            {
                case ShipmentStatus.eStatus.New: result = "shipment-new"; break;
                case ShipmentStatus.eStatus.Done: result = "shipment-done"; break;
            }
            return result;
        }

        public static string ListColor(eStatus val)
        {
            string result = "";
            switch (val)
            {
                case ShipmentStatus.eStatus.New: result = "shipment-list-new"; break;
                case ShipmentStatus.eStatus.Done: result = "shipment-list-done"; break;
            }
            return result;
        }
    }

    /// <summary>
    /// Print states are numbered explicitly and declared out of order: Unassigned = 1, Fetched = 2,
    /// OK = 3, NOK = 4. The listing order says nothing about the codes, and 0 has no member.
    /// </summary>
    public static class SnsStatus
    {
        public enum eStatus: int
        {
            OK = 3,
            NOK = 4,
            Unassigned = 1,
            Fetched = 2,
        }

        public static string Description(int value)
        {
            string result = "";
            // The int is cast directly; 0 or 5 match no case and return an empty string.
            switch ((eStatus)value)
            {
                case SnsStatus.eStatus.OK: result = "Отпечатан"; break;
                case SnsStatus.eStatus.NOK: result = "Брак"; break;
                case SnsStatus.eStatus.Fetched: result = "Извлечен"; break;
                case SnsStatus.eStatus.Unassigned: result = "Не использован"; break;
            }
            return result;
        }
    }

    /// <summary>
    /// Source kinds numbered 0 to 5 explicitly; Description and Color take the raw int and cast it
    /// themselves.
    /// </summary>
    public static class SourceType
    {
        public enum eType : int
        {
            Production = 0, 
            Batch = 1, 
            Equipment = 2, 
            License = 3, 
            Registration = 4, 
            Erp = 5,
        }

        public static string Description(int type)
        {
            string result = "";
            switch ((eType)type)
            {
                case SourceType.eType.Production: result = "Производство"; break;
                case SourceType.eType.Batch: result = "Серия"; break;
                case SourceType.eType.Equipment: result = "Оборудование"; break;
                case SourceType.eType.License: result = "Лицензия"; break;
                case SourceType.eType.Registration: result = "Регистрация"; break;
                case SourceType.eType.Erp: result = "Связь с ERP"; break;
            }
            return result;
        }


        /// <summary>
        /// Production and Erp share text-info, and Equipment and License share text-danger; a type
        /// with no case gets an empty string.
        /// </summary>
        public static string Color(int type)
        {
            string result = "";
            switch ((eType)type)
            {
                case SourceType.eType.Production: result = "text-info"; break;
                case SourceType.eType.Batch: result = "text-warning"; break;
                case SourceType.eType.Equipment: result = "text-danger"; break;
                case SourceType.eType.License: result = "text-danger"; break;
                case SourceType.eType.Erp: result = "text-info"; break;
                
            }
            return result;
        }
    }

    /// <summary>
    /// Byte values are kept as static readonly fields, not as const or enum, so they cannot serve
    /// as switch case labels or attribute arguments. Inside this namespace the name resolves to
    /// this class. A file that imports both this namespace and System.Threading.Tasks must qualify
    /// it, because that namespace has its own TaskStatus.
    /// </summary>
    public static class TaskStatus
    {
        public static readonly byte New = 0;
        public static readonly byte InProgress = 1;
        public static readonly byte Done = 2;
    }

    /// <summary>
    /// Transfer kinds 0 and 1. Unlike most classes here it has only the enum overload, so callers
    /// holding an int must cast themselves.
    /// </summary>
    public static class TransferType
    {
        public enum eType : int
        {
            ToStore = 0,
            Delivery =1
        }

        public static string Description(eType t)
        {
            string result = "";
            switch (t)
            {
                case TransferType.eType.ToStore: result = "Переместить на склад"; break;
                case TransferType.eType.Delivery: result = "Отгрузить заказчику"; break;
            }
            return result;
        }
    }

    /// <summary>
    /// Withdrawal reasons are numbered 6 to 14, so 0 through 5 and anything above 14 have no member
    /// and describe as an empty string.
    /// </summary>
    public static class WithdrawalType
    {
        public enum eType : int
        {
            SelectiveControl = 6,
            CustomControl = 7,
            FederalSupervision = 8,
            ClinicalResearches = 9,
            PharmExpertise = 10,
            Shortage = 11,
            DemoSamples = 12,
            WasteNoDestruction = 13,
            WithdrawalAccumulated = 14
        }

        public static string Description(int type)
        {
            return Description((eType)type);
        }

        public static string Description(eType type)
        {
            string result = "";

            switch (type)
            {
                // Each label is prefixed with its code in brackets, e.g. Shortage gives "[11]
                // Недостача". The number is read from the enum, so it follows any renumbering.
                case WithdrawalType.eType.SelectiveControl: result = string.Format("[{0}] Выборочный контроль", (int)WithdrawalType.eType.SelectiveControl); break;
                case WithdrawalType.eType.CustomControl: result = string.Format("[{0}] Таможенный контроль", (int)WithdrawalType.eType.CustomControl); break;
                case WithdrawalType.eType.FederalSupervision: result = string.Format("[{0}] Федеральный надзор", (int)WithdrawalType.eType.FederalSupervision); break;
                case WithdrawalType.eType.ClinicalResearches: result = string.Format("[{0}] В целях клинических исследований", (int)WithdrawalType.eType.ClinicalResearches); break;
                case WithdrawalType.eType.PharmExpertise: result = string.Format("[{0}] В целях фармацевтической экспертизы", (int)WithdrawalType.eType.PharmExpertise); break;
                case WithdrawalType.eType.Shortage: result = string.Format("[{0}] Недостача", (int)WithdrawalType.eType.Shortage); break;
                case WithdrawalType.eType.DemoSamples: result = string.Format("[{0}] Отбор демонстрационных образцов", (int)WithdrawalType.eType.DemoSamples); break;
                case WithdrawalType.eType.WasteNoDestruction: result = string.Format("[{0}] Списание брака без передачи на уничтожение", (int)WithdrawalType.eType.WasteNoDestruction); break;
                case WithdrawalType.eType.WithdrawalAccumulated: result = string.Format("[{0}] Вывод из оборота КИЗ, накопленных в рамках эксперимента", (int)WithdrawalType.eType.WithdrawalAccumulated); break;
                
            }
            return result;
        }
    }

    /// <summary>
    /// Waste document states New = 0 and Done = 1, laid out like RepackStatus.
    /// </summary>
    public static class WasteStatus
    {
        public enum eStatus : int
        {
            New,
            Done,
        }

        public static string Description(int status)
        {
            return Description((eStatus)status);
        }

        public static string Description(eStatus status)
        {
            string result = "";
            switch (status)
            {
                case WasteStatus.eStatus.New: result = "Новое"; break;
                case WasteStatus.eStatus.Done: result = "Выполено"; break;
            }
            return result;
        }

        public static string Color(int status)
        {
            return Color((eStatus)status);
        }

        public static string ListColor(int status)
        {
            return ListColor((eStatus)status);
        }

        /// <summary>
        /// Returns the same repack-new and repack-done strings as RepackStatus.Color, and ListColor
        /// likewise returns the repack-list-* strings, so any styling of those classes applies to
        /// both.
        /// </summary>
        public static string Color(eStatus val)
        {
            string result = "";
            switch (val)
            {
                case WasteStatus.eStatus.New: result = "repack-new"; break;
                case WasteStatus.eStatus.Done: result = "repack-done"; break;
            }
            return result;
        }

        public static string ListColor(eStatus val)
        {
            string result = "";
            switch (val)
            {
                case WasteStatus.eStatus.New: result = "repack-list-new"; break;
                case WasteStatus.eStatus.Done: result = "repack-list-done"; break;
            }
            return result;
        }

    }

    /// <summary>
    /// Turns a printer type code into a port number: 1 gives 9100, while 0 and every other value
    /// give 6101, since the result starts at 6101 before the switch.
    /// </summary>
    public class ZebraPrinterPort
    {
        public static int Description(byte type)
        {
            int result = 6101;
            switch (type)
            {
                case 0: result = 6101; break;
                case 1: result = 9100; break;
            }
            return result;
        }

        /// <summary>
        /// Same mapping for a nullable code; null matches no case and also gives 6101.
        /// </summary>
        public static int Description(int? type)
        {
            int result = 6101;
            switch (type)
            {
                case 0: result = 6101; break;
                case 1: result = 9100; break;
            }
            return result;
        }
    }




}
