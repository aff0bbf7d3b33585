/*
 * Extends FilterVm with a FundTransferRequestType and a selection criteria string; the enum reads
 * as its zero value when unset.
 */
using RENNOTIA.Valtelix.Application.Enums.Treasury;

namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.FundTransferRequest;

public class GetFundTransferRequestListVm : FilterVm
{
    public FundTransferRequestType Type { get; set; }
    public string SelectionCriteria { get; set; }
}
