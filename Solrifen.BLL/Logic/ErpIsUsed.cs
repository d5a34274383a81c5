/*
 * Turns the ERP usage flag into Russian text: true means the parameters came from ERP, and false
 * means they were entered by hand.
 */
namespace Solrifen.BLL.Logic {

    /// <summary>
    /// Флаг Использовать ERP
    /// </summary>
    public static class ErpIsUsed {
        public static string GetDescription(bool isUsed) {
            var s = "не определено";
            if (isUsed) {
                s = "Параметры загружены из ERP";
            }
            else {
                s = "Параметры введены вручную";
            }
            return s;
        }
    }
}
