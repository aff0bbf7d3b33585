/*
 * Answers a GetTreasuryDocumentActionQuery by passing its filters to
 * TreasuryDocumentRepository.GetActionAsync for the logged-in user's current fiscal year, then
 * wrapping the result as Data in a response without further checks.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;

internal sealed class GetTreasuryDocumentActionQueryHandler : IRequestHandler<GetTreasuryDocumentActionQuery, BaseCommandResponse<TreasuryDocumentActionDto>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    private ITokenHelper _tokenHelper;

    public GetTreasuryDocumentActionQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<TreasuryDocumentActionDto>> Handle(GetTreasuryDocumentActionQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        short currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        // OnlyTrs goes through ToBool(false); the arguments passed as null are filters this query
        // does not set, so the repository receives them unset alongside the date range, subsystem,
        // selected serials and filter.
        TreasuryDocumentActionDto action = await unitOfWork.TreasuryDocumentRepository.GetActionAsync(request.ActionFooter, currentYear, request.OnlyTrs.ToBool(false), request.IssuerUserCode, request.TrsOperationType, null, request.FromDate, request.ToDate, null, null, null, request.SubSystem, request.SelectedSerials, request.Filter);
        return new BaseCommandResponse<TreasuryDocumentActionDto>
        {
            Data = action
        };
    }
}
