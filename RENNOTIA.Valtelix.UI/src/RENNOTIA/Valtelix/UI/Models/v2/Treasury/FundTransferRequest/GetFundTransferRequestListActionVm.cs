/*
 * Extends ActionFooterVm with a FundTransferRequestType and a selection criteria string, the same
 * pair GetFundTransferRequestListVm adds.
 */
using RENNOTIA.Valtelix.Application.Enums.Treasury;

namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.FundTransferRequest;

public class GetFundTransferRequestListActionVm : ActionFooterVm
{
    public FundTransferRequestType Type { get; set; }
    public string SelectionCriteria { get; set; }
}
