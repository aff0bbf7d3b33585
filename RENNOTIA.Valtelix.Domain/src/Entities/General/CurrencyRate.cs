using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.General
{
    /// <summary>
    /// A dated rate of one currency type, stored in HS_ArzPrices; a null code is a new rate whose
    /// code the database generates.
    /// </summary>
    [Table("HS_ArzPrices")]
    public class CurrencyRate
    {
        public CurrencyRate(long currencyTypeCode, DateTime fromDateTime, decimal rate, string? summary, long? code = null)
        {
            CurrencyTypeCode = currencyTypeCode;
            FromDateTime = fromDateTime;
            Rate = rate;
            Summary = summary;
            Code = code ?? 0;
        }

        /// <summary>
        /// Stored in Id.
        /// </summary>
        public long Code { get; set; }
        /// <summary>
        /// Stored in CodeArz.
        /// </summary>
        public long CurrencyTypeCode { get; set; }
        /// <summary>
        /// Stored in AzDateTime.
        /// </summary>
        public DateTime FromDateTime { get; set; }
        /// <summary>
        /// Stored in PriceInReal.
        /// </summary>
        public decimal Rate { get; set; }
        /// <summary>
        /// Stored in Tozihat.
        /// </summary>
        public string? Summary { get; set; }
    }
}
