/*
 * Identifies an account by a required subsidiary code plus optional detail, cost center and
 * project codes.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;

public class AccountParamDto
{
    public long SubsidiaryCode { get; set; }
    public long? DetailCode { get; set; }
    public long? CostCenterCode { get; set; }
    public long? ProjectCode { get; set; }
}
