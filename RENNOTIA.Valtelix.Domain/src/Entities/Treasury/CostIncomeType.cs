using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury
{
    /// <summary>
    /// A cost or income heading, table Trs_Hazineh_Daramad. Id is the number the user sees; Code
    /// is the identity key the database gives on insert. Type says cost or income.
    /// </summary>
    [Table("Trs_Hazineh_Daramad")]
    public class CostIncomeType
    {
        public CostIncomeType(string name, long? subsidiaryAccountCode, long id, short type, short? cashFlowCode,
            long? code = null)
        {
            Name = name;
            SubsidiaryAccountCode = subsidiaryAccountCode;
            Id = id;
            Type = type;
            CashFlowCode = cashFlowCode;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public long Id { get; set; }
        public string Name { get; set; }
        public long? SubsidiaryAccountCode { get; set; }
        public short Type { get; set; }
        public short? CashFlowCode { get; set; }
    }
}
