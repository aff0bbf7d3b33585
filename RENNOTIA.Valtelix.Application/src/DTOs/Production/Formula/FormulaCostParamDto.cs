namespace RENNOTIA.Valtelix.Application.DTOs.Production.Formula;

/// <summary>
/// Input for one formula cost line: a cost type code, a decimal amount, a summary and an optional
/// Code.
/// </summary>
public class FormulaCostParamDto
{
    public long CostTypeCode { get; set; }
    public decimal Amount { get; set; }
    public string Summary { get; set; }

    public long? Code { get; set; }
}
