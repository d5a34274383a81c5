/*
 * Plain data holder for one order carried by the get-orders reply. Either fill the properties
 * after the empty constructor, or pass all eight values at once.
 */
using System;

namespace Solrifen.Protocol.Response
{
    public class ErpOrder
    {
        public DateTime StartDate { get; set; }

        public string WorkCenterCode { get; set; }
        public string GTIN { get; set; }
        public int Quantity { get; set; }
        public string UnitOKEICode { get; set; }
        public DateTime BestBeforeDate { get; set; }
        public string ProductName { get; set; }
        public int StorageLife { get; set; }

        public ErpOrder()
        {
        }

        public ErpOrder(DateTime StartDate, string WorkCenterCode, String GTIN, int Quantity, string UnitOKEICode, DateTime BestBeforeDate, string ProductName, int StorageLife)
        {
            // The parameters share the property names, so this. is needed to assign the properties
            // instead of the parameters themselves.
            this.StartDate = StartDate;
            this.WorkCenterCode = WorkCenterCode;
            this.GTIN = GTIN;
            this.Quantity = Quantity;
            this.UnitOKEICode = UnitOKEICode;
            this.BestBeforeDate = BestBeforeDate;
            this.ProductName = ProductName;
            this.StorageLife = StorageLife;
        }
    }
}
