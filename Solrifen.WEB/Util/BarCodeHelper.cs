/*
 * Renders a label as a Code 128 barcode image with the text printed centred below the bars. It
 * returns the PNG bytes as a Base64 string, or an empty string when anything fails.
 */
using BarcodeLib;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Solrifen.WEB.Util
{
    public static class BarCodeHelper
    {
        /// <summary>
        /// Any exception from encoding or saving, such as a null label or a character Code 128
        /// cannot encode, is caught, and the empty initial value is returned, so callers must check
        /// for "".
        /// </summary>
        public static string GetBarCode(string label)
        {
            string barcode = "";
            Image img = null;
            try
            {
                Barcode b = new Barcode();
                b.IncludeLabel = true;
                b.Alignment = AlignmentPositions.CENTER;
                b.LabelPosition = LabelPositions.BOTTOMCENTER;
                b.BarWidth = 2;
                b.Height = 110;
                b.Width = 200;
                // ColorTranslator.FromHtml reads these as hex RGB only because "#" is prepended
                // below.
                string backColor = "000000";
                string foreColor = "FFFFFF";
                img = b.Encode(TYPE.CODE128, label,
                ColorTranslator.FromHtml("#" + backColor),
                ColorTranslator.FromHtml("#" + foreColor));

                MemoryStream ms = new MemoryStream();
                img.Save(ms, ImageFormat.Png);
                byte[] byteImage = ms.ToArray();
                barcode = Convert.ToBase64String(byteImage, 0, byteImage.Length);
            }
            catch (Exception)
            {
            }
            finally
            {
                // img stays null if Encode threw, hence the check; otherwise the image is disposed
                // whether or not saving succeeded.
                if (img != null)
                {
                    img.Dispose();
                }
            }

            return barcode;
        }
    }
}
