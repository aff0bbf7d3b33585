/*
 * Returns one cash flow entry with its optional subsidiary account, its active flag, and its
 * CostIncomeCommandType together with a display name for that type.
 */
using RENNOTIA.Valtelix.Application.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.CashFlow;

public class CashFlowDto
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
    public long? SubsidiaryAccountCode { get; set; }
    public string? SubsidiaryAccountName { get; set; }
    public bool IsActive { get; set; }
    public CostIncomeCommandType Type { get; set; }
    public string TypeName { get; set; } = null!;
}
