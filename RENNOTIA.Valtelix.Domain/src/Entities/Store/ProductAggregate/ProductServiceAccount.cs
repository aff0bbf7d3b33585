namespace RENNOTIA.Valtelix.Domain.Entities.Store.ProductAggregate;

/// <summary>
/// The account a service product is posted to: a subsidiary account with optional detail account,
/// cost center and project.
/// </summary>
public class ProductServiceAccount
{
    public long SubsidiaryCode { get; set; }
    public long? DetailCode { get; set; }
    public long? CostCenterCode { get; set; }
    public long? ProjectCode { get; set; }

    public ProductServiceAccount()
    {
    }

    public ProductServiceAccount(long subsidiaryCode, long? detailCode, long? costCenterCode, long? projectCode)
    {
        SubsidiaryCode = subsidiaryCode;
        DetailCode = detailCode;
        CostCenterCode = costCenterCode;
        ProjectCode = projectCode;
    }
}
