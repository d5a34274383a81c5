/*
 * Holds string codes that name menu entries, buttons and confirmation steps, grouped by screen,
 * and turns a label into a DataMatrix barcode image returned as Base64 text. GetDataMatrixCode
 * sets the encoder options and draws the symbol. ImageToByteArray writes the drawn image out as
 * PNG bytes, and those bytes are then Base64-encoded. The codes are compile-time constants, so any
 * assembly that uses them gets the literal values copied in when it is built. Changing a value
 * therefore means rebuilding every assembly that reads it.
 */
using DataMatrix.net;
using System;
using System.IO;
using System.Linq;
using System.Web;

namespace Solrifen.WEB.Demo.Util
{
    /// <summary>
    /// Most constants carry their own name as their value, so a code can be matched by plain string
    /// equality and stays readable wherever it appears.
    /// </summary>
    public class OperationCodes
    {
        //Меню Word
        public const String SC_ChangeStatusOperations = "SC_ChangeStatusOperations";
        public const String SC_TransferOperations = "SC_TransferOperations";
        public const String SC_InternalOperations = "SC_InternalOperations";
        //Подменю Word (api.Cancel)
        public const String SC_ChangeStatusMenuCancel = "SC_ChangeStatusMenuCancel";
        public const String SC_TransferMenuCancel = "SC_TransferMenuCancel";
        public const String SC_InternalMenuCancel = "SC_InternalMenuCancel";
        public const String SC_ShipmentMenuCancel = "SC_TransferMenuCancel";
        public const String SC_SamplesMenuCancel = "SC_InternalMenuCancel";
        
        //Подтверждение операции
        public const String SC_CancelExecute = "SC_CancelExecute";
        public const String SC_ConfirmExecute = "SC_ConfirmExecute";

        //Подтверждение допокупательных заявок
        public const String SC_Samples = "SC_Samples";
        public const String SC_SamplesCreate = "SC_SamplesCreate";
        public const String SC_SamplesEdit = "SC_SamplesEdit";

        //Подтверждение трансферных ордеров
        public const String SC_Shipment = "SC_Shipment";
        public const String SC_ShipmentCreate = "SC_ShipmentCreate";
        public const String SC_ShipmentEdit = "SC_ShipmentEdit";

        //Меню RePack
        public const String SC_SubMenuCancel = "SC_SubMenuCancel";
        public const String SC_Repacking = "SC_Repacking";
        public const String SC_Waste = "SC_Waste";
        public const String SC_Unpack = "SC_Unpack";
        public const String SC_Extract = "SC_Extract";
        public const String SC_AddPackage = "SC_AddPackage";
        //Меню Transfer
        public const String SC_MoveDestruction = "SC_MoveDestruction";
        //Меню Internal
        public const String SC_Relabeling = "SC_Relabeling";
        //Меню ChangeStatus
        public const String SC_Withdrawal = "SC_Withdrawal";
        public const String SC_Pack = "SC_Pack";
        public const String SC_Destruction = "SC_Destruction";
        public const String SC_Return = "SC_Return";

        public const String SC_Logout = "SC_Logout";

        //Кнопки
        public const String SC_Home = "SC_Home";
        public const String SC_Execute = "SC_Execute";
        public const String SC_Search = "SC_Search";
        public const String SC_Counterparty = "SC_Counterparty";
        //Допокупка. Сканирование партия или пачки
        public const String SC_BatchSearch = "SC_BatchSearch";
        //Допокупка. Подтверждение удаления заявки
        public const String SC_SamplesEditBack = "SC_SamplesEditBack";
        public const String SC_SamplesDeleteCancel = "SC_SamplesDeleteCancel";
        public const String SC_SamplesDeleteConfirm = "SC_SamplesDeleteConfirm";
        //Допокупка. Создание заявки
        public const String SC_SamplesCreateEditSave = "SC_SamplesCreateEditSave";
        public const String SC_SamplesCreateEditExecute = "SC_SamplesCreateEditExecute";
        public const String SC_SamplesCreateEditCancel = "SC_SamplesCreateEditCancel";
        public const String SC_SamplesSearch = "SC_SamplesSearch";
        //Трансферный ордер. Раздел ордер
        public const String SC_ShipmentBack = "SC_ShipmentBack";
        public const String SC_ShipmentSave = "SC_ShipmentSave";
        public const String SC_ShipmentExecute = "SC_ShipmentExecute";
        public const String SC_ShipmentSearch = "SC_ShipmentSearch";
        //Трансферный ордер. Раздел позиции ордера
        public const String SC_ShipmentAddTo = "SC_ShipmentAddTo";
        public const String SC_ShipmentDeleteCancel = "SC_ShipmentDeleteCancel";
        public const String SC_ShipmentDeleteConfirm = "SC_ShipmentDeleteConfirm";

        public const String SC_ShipmentCounterpary = "SC_ShipmentCounterparty";
        //Перемаркировка
        public const String SC_RelabelingOldNumber = "SC_RelabelingOldNumber";
        public const String SC_RelabelingNewNumber = "SC_RelabelingNewNumber";
        public const String SC_RelabelingAdd = "SC_RelabelingAdd";
        //Режим работы
        public const String SC_SelectType = "SC_SelectType";
        public const String SC_SelectWrapper = "SC_SelectWrapper";
        public const String SC_SelectCase = "SC_SelectCase";
        public const String SC_SelectPallet = "SC_SelectPallet";
        public const String SC_SelectCancel = "SC_SelectCancel";
        //Перепаковка
        public const String SC_RepackExecute = "SC_RepackExecute";
        public const String SC_RepackBack = "SC_RepackBack";
        public const String SC_RepackAddChild = "SC_RepackAddChild";
        public const String SC_RepackAddChildCancel = "SC_RepackAddChildCancel";
        public const String SC_RepackAddChildConfirm = "SC_RepackAddChildConfirm";
        public const String SC_RepackCancel = "SC_RepackCancel";
        public const String SC_RepackConfirm = "SC_RepackConfirm";
        //Распаковка
        public const String SC_UnpackBack = "SC_UnpackBack";
        public const String SC_UnpackExecute = "SC_UnpackExecute";
        public const String SC_UnpackConfirm = "SC_UnpackConfirm";
        public const String SC_UnpackCancel = "SC_UnpackCancel";
        //Списание
        public const String SC_WasteBack = "SC_WasteBack";
        public const String SC_WasteExecute = "SC_WasteExecute";
        public const String SC_WasteConfirm = "SC_WasteConfirm";
        public const String SC_WasteCancel = "SC_WasteCancel";
        // Профиль
        public const String SC_ProfileSave = "SC_ProfileSave";
        public const String SC_ProfileCancel = "SC_ProfileCancel";

        /// <summary>
        /// Encodes label as a DataMatrix symbol and returns the PNG image as a bare Base64 string
        /// with no data-URI prefix. To show it in an img tag, the caller has to prepend the PNG
        /// media type itself.
        /// </summary>
        public static String GetDataMatrixCode(String label)
        {
            DmtxImageEncoder encoder = new DmtxImageEncoder();
            DmtxImageEncoderOptions options = new DmtxImageEncoderOptions();
            // Module size and margin are both fixed at 5, so the image size depends only on how
            // many modules the data needs. A longer label needs more modules and gives a larger
            // picture.
            options.ModuleSize = 5;
            options.MarginSize = 5;
            // The background is set to white explicitly, so the dark modules keep their contrast
            // whatever page colour the PNG is placed on.
            options.BackColor = System.Drawing.Color.White;
            var imageBytes = ImageToByteArray(encoder.EncodeImage(label, options));
            // Offset 0 with the full length encodes the whole array, the same as the one-argument
            // overload. Every 3 bytes become 4 Base64 characters, so a 300-byte PNG yields a
            // 400-character string.
            return Convert.ToBase64String(imageBytes, 0, imageBytes.Length);
        }

        /// <summary>
        /// Writes image into an in-memory stream and returns the bytes. ToArray copies the written
        /// content, so the array stays valid after the using block disposes the stream.
        /// </summary>
        private static byte[] ImageToByteArray(System.Drawing.Image image)
        {
            using (var ms = new MemoryStream())
            {
                // PNG is chosen here whatever format the image came in, which is why the Base64
                // output of GetDataMatrixCode is always a PNG.
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }
    }
}
