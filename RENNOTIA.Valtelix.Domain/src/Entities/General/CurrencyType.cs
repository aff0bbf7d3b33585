using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.General
{
    /// <summary>
    /// A currency, stored in HS_Arzha; a null code is a new currency whose code the insert assigns.
    /// </summary>
    [Table("HS_Arzha")]
    public class CurrencyType
    {
        public CurrencyType(string name, int decimalCount, bool isBase, string? summary, string? taxEquivalentCode,
            long? code = null)
        {
            Name = name;
            DecimalCount = decimalCount;
            IsBase = isBase;
            Summary = summary;
            TaxEquivalentCode = taxEquivalentCode;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public string Name { get; set; }
        public int DecimalCount { get; set; }
        /// <summary>
        /// Stored in IsBase_currency; saving a base currency on update clears the flag on the others.
        /// </summary>
        public bool IsBase { get; set; }
        /// <summary>
        /// Stored in Tozihat.
        /// </summary>
        public string? Summary { get; set; }
        public string? TaxEquivalentCode { get; set; }
    }
}
