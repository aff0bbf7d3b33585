/*
 * Input fields for a cash flow; it has no Code, unlike CashFlowDto.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.CashFlow
{
    public class CashFlowParamDto
    {
        public string Name { get; set; } = null!;
        public long? SubsidiaryAccountCode { get; set; }
        public bool IsActive { get; set; }
    }
}
