/*
 * Input for working out an order's supply: a formula serial and the product quantity to scale it
 * to.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Order
{
    public class CalculateOrderSupplyParamDto
    {
        public long FormulaSerial { get; set; }
        public decimal ProductQty { get; set; }
    }
}
