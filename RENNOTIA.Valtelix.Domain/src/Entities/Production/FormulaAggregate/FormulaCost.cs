using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Production.FormulaAggregate
{
    /// <summary>
    /// One direct cost line of a formula, stored in Tl_FormulHazineKhadamat. The amount is kept as
    /// the text it was given in. A new line has no code; the repository numbers it.
    /// </summary>
    [Table("Tl_FormulHazineKhadamat")]
    public class FormulaCost
    {
        public FormulaCost(long costTypeCode, string amount, string summary, long? formulaSerial = null, long? code = null)
        {
            CostTypeCode = costTypeCode;
            Amount = amount;
            Summary = summary;
            FormulaSerial = formulaSerial ?? 0;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public long FormulaSerial { get; set; }
        public long CostTypeCode { get; set; }
        public string Amount { get; set; }
        public string Summary { get; set; }
    }
}
