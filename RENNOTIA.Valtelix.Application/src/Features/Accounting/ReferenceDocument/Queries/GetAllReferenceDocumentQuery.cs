/*
 * Returns one page of reference documents for the login's fiscal year. Results are filtered by a
 * local date range, a confirmation state, selection criteria, and the filter, sort and page number
 * inherited from FilterModel. The handler converts the two local date strings with GetSystemDate
 * and passes them to GetAllAsync along with the other fields. It then fills each returned row's
 * DateLocal and RegDateLocal from that row's Date and RegDate.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.ReferenceDocument;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using System;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Queries;
public class GetAllReferenceDocumentQuery
    : FilterModel,
      IRequest<BaseCommandResponse<ResultSet<ReferenceDocumentDto>>>
{
    /// <summary>
    /// تاریخ مرجع شروع
    /// </summary>
    public string? FromDateLocal { get; set; }

    /// <summary>
    /// تاریخ مرجع پایان
    /// </summary>
    public string? ToDateLocal { get; set; }

    /// <summary>
    /// وضعیت تایید
    /// </summary>
    public bool? ConfirmationState { get; set; }

    /// <summary>
    /// Passed to the repository unchanged; the handler does not read it.
    /// </summary>
    public string? SelectionCriteria { get; set; }
}

internal sealed class GetAllReferenceDocumentQueryHandler
    : IRequestHandler<GetAllReferenceDocumentQuery, BaseCommandResponse<ResultSet<ReferenceDocumentDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetAllReferenceDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext,
                                               ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<ReferenceDocumentDto>>>
        Handle(GetAllReferenceDocumentQuery request,
               CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        // Both bounds are converted before the query, so the repository receives system dates
        // rather than the strings the client sent.
        var fromDate = request.FromDateLocal.GetSystemDate();
        var toDate = request.ToDateLocal.GetSystemDate();

        // PageNo is forwarded, so paging happens in the repository and only one page comes back.
        var data = await unitOfWork.ReferenceDocumentRepository.GetAllAsync(fiscalYear, fromDate, toDate,
                                                                            request.ConfirmationState,
                                                                            request.SelectionCriteria,
                                                                            request.Filter, request.Sort,
                                                                            request.PageNo);

        // Rows in data.Result are changed in place, so the same ResultSet object is returned with
        // the local date fields filled in.
        foreach (var item in data.Result)
        {
            //تبدیل تاریخ

            item.DateLocal = item.Date?.GetSystemDate();
            // The null-conditional operator leaves RegDateLocal null for a row without RegDate,
            // and DateLocal null for a row without Date.
            item.RegDateLocal = item.RegDate?.GetSystemDate();
        }

        return new()
        {
            Data = data
        };
    }
}
