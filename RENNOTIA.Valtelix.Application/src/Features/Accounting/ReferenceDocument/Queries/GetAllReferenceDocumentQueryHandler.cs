/*
 * Returns one page of reference documents for the logged-in user's current fiscal year. The
 * request's local date strings are converted to system dates first, and these go to the repository
 * together with the confirmation filter, the selection criteria and the inherited filter, sort and
 * page number. Each returned row's dates are then converted back to their local form before the
 * page is sent. No message is set on the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.ReferenceDocument;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Queries;

internal sealed class GetAllReferenceDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper) : IRequestHandler<GetAllReferenceDocumentQuery, BaseCommandResponse<ResultSet<ReferenceDocumentDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper = tokenHelper;

    public async Task<BaseCommandResponse<ResultSet<ReferenceDocumentDto>>> Handle(GetAllReferenceDocumentQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        // An empty or unparsable bound is passed on as whatever GetSystemDate returns for it, so
        // how a missing bound is treated is left to the repository.
        var fromDate = request.FromDateLocal.GetSystemDate();
        var toDate = request.ToDateLocal.GetSystemDate();

        var referenceDocumentDto = await unitOfWork.ReferenceDocumentRepository.GetAllAsync(currentYear, fromDate, toDate, request.ConfirmationState, request.SelectionCriteria, request.Filter, request.Sort, request.PageNo);

        // Only the rows of the current page in Result are converted. A row whose Date or RegDate
        // is null keeps a null local value, because of the null-conditional call.
        foreach (ReferenceDocumentDto item in referenceDocumentDto.Result)
        {
            item.DateLocal = item.Date?.GetSystemDate();
            item.RegDateLocal = item.RegDate?.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<ReferenceDocumentDto>>
        {
            Data = referenceDocumentDto
        };
    }
}
