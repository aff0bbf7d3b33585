using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Domain.Dtos.Treasury
{
    /// <summary>
    /// One side of a treasury operation: the bank account, cash desk, correspondent or cost/income
    /// heading money moves from or to, with the ledger accounts it posts to. An account code left
    /// null has no account at that level.
    /// </summary>
    public class AssignorDto
    {
        public AssignorType Type { get; set; }
        public long Code { get; set; }
        public string Name { get; set; }
        public long? SubsidiaryCode { get; set; }
        public long? DetailCode { get; set; }
        public long? CostCenterCode { get; set; }
        public long? ProjectCode { get; set; }
    }
}
