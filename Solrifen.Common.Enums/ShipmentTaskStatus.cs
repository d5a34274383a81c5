/*
 * Progress states of a shipment task, stored as 0 to 2.
 */
namespace Solrifen.Common.Enums
{
    public enum ShipmentTaskStatus
    {
        Unperformed = 0,
        Performed = 1,
        Partially = 2
    }
}
