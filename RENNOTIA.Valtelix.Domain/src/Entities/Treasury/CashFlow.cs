using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury
{
    /// <summary>
    /// A cash flow heading ("babat") for receipts and payments, table Trs_CashFlow. Type (cost or
    /// income) is set on creation only; an update passes the code instead and leaves Type unset,
    /// since the update does not write it.
    /// </summary>
    [Table("Trs_CashFlow")]
    public class CashFlow
    {
        public CashFlow(string name, long? subsidiaryAccountCode, bool isActive, byte? type = null, short? code = null)
        {
            Name = name;
            SubsidiaryAccountCode = subsidiaryAccountCode;
            IsActive = isActive;
            Type = type;
            Code = code ?? 0;
        }

        public short Code { get; set; }
        public string Name { get; set; }
        public long? SubsidiaryAccountCode { get; set; }
        public byte? Type { get; set; }
        public bool IsActive { get; set; }
    }
}
