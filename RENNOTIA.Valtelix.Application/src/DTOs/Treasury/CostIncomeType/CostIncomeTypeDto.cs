/*
 * Holds three shapes of a cost or income type. The read view has code, id, name, and the optional
 * subsidiary account, ledger account and cash flow, each with its name. The list item drops the
 * names and adds flags for detail, cost center and project links. The input has id, name and the
 * three optional codes but no code.
 */
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;

public class CostIncomeTypeDto
{
    public long Code { get; set; }
    public long Id { get; set; }
    public string Name { get; set; } = null!;
    public long? SubsidiaryAccountCode { get; set; }
    public string? SubsidiaryAccountName { get; set; }
    public long? LedgerAccountCode { get; set; }
    public string? LedgerAccountName { get; set; }
    public short? CashFlowCode { get; set; }
    public string? CashFlowName { get; set; }
}

//--------------------------------------------------------------------------------------//

public class CostIncomeTypeItemDto
{
    public long Code { get; set; }
    public long Id { get; set; }
    public string Name { get; set; } = null!;
    public long? SubsidiaryAccountCode { get; set; }
    /// <summary>
    /// These three flags are plain bools, so an unset one reads as false.
    /// </summary>
    public bool HasLinkDetail { get; set; }
    public bool HasLinkCostCenter { get; set; }
    public bool HasLinkProject { get; set; }
}

//--------------------------------------------------------------------------------------//

public class CostIncomeTypeParamDto
{
    public long Id { get; set; }
    public string Name { get; set; } = null!;
    public long? SubsidiaryAccountCode { get; set; }
    public long? LedgerAccountCode { get; set; }
    public short? CashFlowCode { get; set; }
}
