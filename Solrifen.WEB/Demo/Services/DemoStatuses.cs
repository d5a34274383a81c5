using Solrifen.BLL.Logic;
using Solrifen.Protocol.Logic;

namespace Solrifen.WEB.Demo.Services
{
    // Statuses the simulated line gives packs, wrappers, cases and pallets. Their codes are those of
    // PackageStatus.eStatus, which the lists, colours and filters read.
    public static class SnStatus
    {
        public enum eStatus { New = (int)PackageStatus.eStatus.New, Ok = (int)PackageStatus.eStatus.Printed, Bad = (int)PackageStatus.eStatus.Rejected, Packed = (int)PackageStatus.eStatus.Aggregated }
    }

    public static class WrapperStatus
    {
        public enum eStatus { New = (int)PackageStatus.eStatus.New, Ok = (int)PackageStatus.eStatus.Printed, Packed = (int)PackageStatus.eStatus.Aggregated }
    }

    public static class BoxStatus
    {
        public enum eStatus { New = (int)PackageStatus.eStatus.New, Ok = (int)PackageStatus.eStatus.Printed, Packed = (int)PackageStatus.eStatus.Aggregated }
    }

    public static class PalletStatus
    {
        public enum eStatus { New = (int)PackageStatus.eStatus.New, Ok = (int)PackageStatus.eStatus.Printed }
    }

    // State of the order loaded on the simulated line, reported as loaded-order-status with the
    // codes of LineStatus.eStatus.
    public static class LineItems
    {
        public static class StatusLineItem
        {
            public enum Statuses { Idle = (int)LineStatus.eStatus.Finished, Run = (int)LineStatus.eStatus.Running }
        }
    }

    // The demo user's role: its id is that of UserRoles.Operator.
    public static class RoleItem
    {
        public enum Roles { Session = 2 }
    }
}
