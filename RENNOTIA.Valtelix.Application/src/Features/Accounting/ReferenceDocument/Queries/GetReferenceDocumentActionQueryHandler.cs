/*
 * Computes a footer-action result over reference documents in the logged-in user's current fiscal
 * year. It converts the local date bounds to system dates and hands them to the repository with
 * the requested ActionFooter, the confirmation filter, the selection criteria and the filter. No
 * sort or page number is passed, so the result covers every matching document, not one page.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.ReferenceDocument;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Queries;

internal sealed class GetReferenceDocumentActionQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper) : IRequestHandler<GetReferenceDocumentActionQuery, BaseCommandResponse<ReferenceDocumentActionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper = tokenHelper;

    public async Task<BaseCommandResponse<ReferenceDocumentActionDto>> Handle(GetReferenceDocumentActionQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        var fromDate = request.FromDateLocal.GetSystemDate();
        var toDate = request.ToDateLocal.GetSystemDate();

        // The DTO comes back as the repository built it; unlike the list handler, no date fields
        // are converted here.
        var data = await unitOfWork.ReferenceDocumentRepository.GetActionAsync(request.ActionFooter, currentYear, fromDate, toDate, request.ConfirmationState, request.SelectionCriteria, request.Filter);

        return new BaseCommandResponse<ReferenceDocumentActionDto>
        {
            Data = data
        };
    }
}
