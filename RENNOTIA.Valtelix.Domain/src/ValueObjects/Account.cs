namespace RENNOTIA.Valtelix.Domain.ValueObjects;

/// <summary>
/// An accounting position: subsidiary account with its optional detail account, cost center and
/// project. A code left null matches any value where the account filters lines.
/// </summary>
public class Account
{
    public Account(long? subsidiaryCode, long? detailCode, long? costCenterCode, long? projectCode)
    {
        SubsidiaryCode = subsidiaryCode;
        DetailCode = detailCode;
        CostCenterCode = costCenterCode;
        ProjectCode = projectCode;
    }

    public long? SubsidiaryCode { get; }
    public long? DetailCode { get; }
    public long? CostCenterCode { get; }
    public long? ProjectCode { get; }
}
