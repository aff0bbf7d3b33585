/*
 * Read model of a cost type: its code, name and summary, plus four account links for detail,
 * subsidiary, cost center and project accounts, each a nullable code with its name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.CostType;

public class CostTypeDto
{
    public long Code { get; set; }
    public string Name { get; set; }
    public long? DetailAccountCode { get; set; }
    public string DetailAccountName { get; set; }
    public long? SubsidiaryAccountCode { get; set; }
    public string SubsidiaryAccountName { get; set; }
    public long? CostCenterAccountCode { get; set; }
    public string CostCenterAccountName { get; set; }
    public long? ProjectAccountCode { get; set; }
    public string ProjectAccountName { get; set; }
    public string Summary { get; set; }
}
