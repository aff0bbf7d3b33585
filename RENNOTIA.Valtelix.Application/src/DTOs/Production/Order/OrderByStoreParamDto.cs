/*
 * Input that selects a document item together with a formula serial.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Order
{
    public class OrderByStoreParamDto
    {
        public long DocumentItemCode { get; set; }
        public long FormulaSerial { get; set; }
    }
}
