/*
 * Asks for a balance by correspondent code and subsidiary account, both non-nullable, with
 * optional cost-center and project codes.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.General.Correspondent;

public sealed class GetCorrespondentBalanceVm
{
    public long Code { get; set; }

    public long SubsidiaryAccountCode { get; set; }

    public long? CostCenterAccountCode { get; set; }

    public long? ProjectAccountCode { get; set; }
}
