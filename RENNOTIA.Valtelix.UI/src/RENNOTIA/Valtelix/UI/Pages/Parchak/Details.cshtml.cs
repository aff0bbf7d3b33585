/*
 * Shows one cheque by its id. The GET handler sends five MediatR queries, all keyed by the same
 * id, and stores the details, redemption history, status history, change history and cashing
 * records on public properties for the Razor page. If any query fails, the exception goes to the
 * error handler and the user is redirected.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http.Timeouts;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using RENNOTIA.Valtelix.Application.ErrorManagement;
using RENNOTIA.Valtelix.Application.Features.Cheque.GetChequeCashing;
using RENNOTIA.Valtelix.Application.Features.Cheque.GetChequeChangeHistory;
using RENNOTIA.Valtelix.Application.Features.Cheque.GetChequeDetails;
using RENNOTIA.Valtelix.Application.Features.Cheque.GetChequeRedemptionHistory;
using RENNOTIA.Valtelix.Application.Features.Cheque.GetChequeStatusHistory;
using RENNOTIA.Valtelix.Application.Features.Treasury.GetTreasuryHistory;
using RENNOTIA.Valtelix.Domain.Common.Constants;
using RENNOTIA.Valtelix.Domain.Infrastructure;
using RENNOTIA.Shared.Common.Attributes;
using RENNOTIA.Shared.Common.Utils;
using System;

namespace RENNOTIA.Valtelix.UI.Pages.Parchak;

[Authorize(Roles = AppRoles.User)]
[SgCachePage(1)]
[RequestTimeout(2 * 60 * 1000)]
public class DetailsModel : PageModel
{
    private readonly IUserData _userData;
    public readonly IValtelixErrorHandler ErrorHandler;
    private readonly IMediator _mediator;

    public DetailsModel(IUserData userData, IValtelixErrorHandler errorHandler, IMediator mediator)
    {
        _userData = userData;
        ErrorHandler = errorHandler;
        _mediator = mediator;
        // Every property starts as an empty object or list, so none is null before OnGetAsync
        // assigns the query results.
        CheckDetails = new GetChequeDetailsDto();
        CheckRedemptionHistory = new List<GetCheckRedemptionDto>();
        CheckStatusHistory = new List<GetChequeStatusHistoryDto>();
        CheckChangeHistory = new List<GetOperationHistoryDto>();
        CheckCashing = new List<GetCheckCashingDto>();
    }

    public GetChequeDetailsDto CheckDetails { get; set; }
    public List<GetCheckRedemptionDto> CheckRedemptionHistory { get; set; }
    public List<GetChequeStatusHistoryDto> CheckStatusHistory { get; set; }
    public List<GetOperationHistoryDto> CheckChangeHistory { get; set; }
    public List<GetCheckCashingDto> CheckCashing { get; set; }

    public async Task<IActionResult> OnGetAsync(Guid id)
    {
        try
        {
            // The queries are awaited one after another, not in parallel. If one throws, the later
            // ones are skipped.
            CheckDetails = await _mediator.Send(new GetChequeDetailsQuery(id));
            CheckRedemptionHistory = await _mediator.Send(new GetChequeRedemptionHistoryQuery(id));
            CheckStatusHistory = await _mediator.Send(new GetChequeStatusHistoryQuery(id));
            CheckChangeHistory = await _mediator.Send(new GetChequeChangeHistoryQuery(id));
            CheckCashing = await _mediator.Send(new GetChequeCashingQuery(id));

            return Page();
        }
        catch (Exception ex)
        {
            // On failure no partial page is rendered. The exception goes to the error handler,
            // then the user is sent to the site index.
            ErrorHandler.ShowExceptionMessage(ex);
            return RedirectToPage("/Site/Index");
        }
    }
}
