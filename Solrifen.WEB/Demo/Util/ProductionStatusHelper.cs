/*
 * Maps a production status byte to a Bootstrap text colour class by casting it to
 * ProductionStatus.eStatus and picking one class for each known state.
 */
using Solrifen.BLL.Logic;
using System.Web;

namespace Solrifen.WEB.Demo.Util
{
    public static class ProductionStatusHelper
    {
        public static string GetClass(byte status)
        {
            var res = "";
            // The cast does not check the value, so any byte outside the four handled states falls
            // through and returns an empty string.
            switch ((ProductionStatus.eStatus)status)
            {
                case ProductionStatus.eStatus.Defective:
                    res = "text-danger";
                    break;
                case ProductionStatus.eStatus.Depreciated:
                    res = "text-info";
                    break;
                case ProductionStatus.eStatus.Manufactured:
                    res = "text-warning";
                    break;
                case ProductionStatus.eStatus.New:
                    res = "text-success";
                    break;
            }
            return res;
        }
    }
}
