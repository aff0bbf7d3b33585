/*
 * Answers a MediatR query for a ChequeActionDto built from the same cheque selection as the cheque
 * list: direction, operation types, guarantee flag, selection criteria and filter, plus the user's
 * current year and EndSalMali from the login token. ActionFooter, inherited from
 * ActionFooterModel, is passed first, and the repository returns the DTO. The handler only wraps
 * it in a BaseCommandResponse and does no date conversion.
 */
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries;

public class GetChequeActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<ChequeActionDto>>
{
    /// <summary>
    /// IsChequeIn picks the cheque direction the action is computed over, matching the flag of the
    /// same name in the list query.
    /// </summary>
    public bool IsChequeIn { get; set; }
    public IEnumerable<TrsOperationType>? TrsOperationTypes { get; set; }
    public bool? IsGaurantee { get; set; }
    public string? SelectionCriteria { get; set; }
}

internal sealed class GetChequeDetailActionQueryHandler : IRequestHandler<GetChequeActionQuery, BaseCommandResponse<ChequeActionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetChequeDetailActionQueryHandler(IUnitOfWorkContext unitOfWorkContext,
                                             ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ChequeActionDto>> Handle(GetChequeActionQuery request, CancellationToken cancellationToken)
    {
        // The arguments are positional, unlike the named ones in the list handler, so their order
        // must follow the parameters of GetChequeActionAsync. Sort and PageNo are not passed.
        var result = await _unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.GetChequeActionAsync(request.ActionFooter,
                                                                                               request.IsChequeIn,
                                                                                               request.TrsOperationTypes,
                                                                                               request.IsGaurantee,
                                                                                               _tokenHelper.LoginInfo.CurrentYear.ToShort(),
                                                                                               _tokenHelper.LoginInfo.EndSalMali,
                                                                                               request.SelectionCriteria,
                                                                                               request.Filter);

        return new BaseCommandResponse<ChequeActionDto>() { Data = result };
    }
}
