/*
 * Minimal cash flow row; its subsidiary account code cannot be null.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.CashFlow;

public class CashFlowItemDto
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
    public long SubsidiaryAccountCode { get; set; }
}
