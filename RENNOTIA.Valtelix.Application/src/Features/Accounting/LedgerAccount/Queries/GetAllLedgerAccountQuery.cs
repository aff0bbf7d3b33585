using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.LedgerAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries;

/// <summary>
/// می تواند مقدار نول برای گروه حساب ارسال شود
/// </summary>
public class GetAllLedgerAccountQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<LedgerAccountDto>>>
{
    /// <summary>
    /// Null is allowed here, per the summary above.
    /// </summary>
    public long? GroupCode { get; set; }
}
