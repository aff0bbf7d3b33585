using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting
{
    /// <summary>
    /// A standard description (شرح استاندارد) of a subsidiary account, stored in table
    /// Hs_StdSummery. A new one has no code: the insert generates it and writes it back.
    /// </summary>
    [Table("Hs_StdSummery")]
    public class StandardDescription
    {
        public StandardDescription(string? summary, long? subsidiaryAccountCode, long? code = null)
        {
            Summary = summary;
            SubsidiaryAccountCode = subsidiaryAccountCode;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public string? Summary { get; set; }
        public long? SubsidiaryAccountCode { get; set; }
    }
}
