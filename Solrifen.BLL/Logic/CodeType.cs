/*
 * Barcode kinds with fixed numeric values: DataMatrix is 0, Code128 is 1.
 */
namespace Solrifen.BLL.Logic
{
    public static class CodeType
    {
        public enum eType
        {
            DataMatrix = 0,
            Code128 = 1
        }
    }

}
