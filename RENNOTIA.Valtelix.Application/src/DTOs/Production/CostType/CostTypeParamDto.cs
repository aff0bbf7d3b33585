/*
 * Input for a cost type, carrying a name, a summary and only the four nullable account codes, not
 * their names.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.CostType;

public class CostTypeParamDto
{
    public string Name { get; set; }
    public long? DetailAccountCode { get; set; }
    public long? SubsidiaryAccountCode { get; set; }
    public long? CostCenterAccountCode { get; set; }
    public long? ProjectAccountCode { get; set; }
    public string Summary { get; set; }
}
