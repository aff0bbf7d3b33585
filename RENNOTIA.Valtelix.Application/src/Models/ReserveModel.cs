/*
 * A reservation is one ReserveHeaderModel plus a list of ReserveDetailParamModel lines carrying
 * product, unit, price and amount values.
 */
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Models
{
    public class ReserveModel
    {
        public ReserveHeaderModel Header { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public List<ReserveDetailParamModel> Details { get; set; }
    }
    public class ReserveHeaderModel
    {
        public long Code { get; set; }
        public string DateLocal { get; set; }
        public string CustomerDesc { get; set; }
        public long CustomerCode { get; set; }
        public string Description { get; set; }
        public decimal NetPrice { get; set; }
        public string CorrespondentTitle { get; set; }
        /// <summary>
        /// A byte, so it holds only 0 to 255.
        /// </summary>
        public byte SaleSystemCode { get; set; }
    }
    public class ReserveDetailParamModel
    {
        /// <summary>
        /// Each line carries both this string ProductId and the long ProductCode.
        /// </summary>
        public string ProductId { get; set; }
        public long? UnitCode { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Amount, Tax, Toll, Discount and NetPrice are nullable, whereas Price and SumPrice always
        /// hold a value, zero by default.
        /// </summary>
        public decimal? Amount { get; set; }
        public decimal? Tax { get; set; }
        public decimal? Toll { get; set; }
        public decimal? Discount { get; set; }
        public decimal? NetPrice { get; set; }
        public string SerialNumber { get; set; }
        public string ExpireDate { get; set; }
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public decimal SumPrice { get; set; }
    }
}
