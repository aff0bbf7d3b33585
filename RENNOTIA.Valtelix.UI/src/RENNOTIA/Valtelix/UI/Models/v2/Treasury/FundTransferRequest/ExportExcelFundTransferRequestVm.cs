/*
 * Extends ExportExcelVm with a FundTransferRequestType and a selection criteria string.
 */
using RENNOTIA.Valtelix.Application.Enums.Treasury;

namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.FundTransferRequest;

public class ExportExcelFundTransferRequestVm : ExportExcelVm
{
    public FundTransferRequestType Type { get; set; }
    public string SelectionCriteria { get; set; }
}
