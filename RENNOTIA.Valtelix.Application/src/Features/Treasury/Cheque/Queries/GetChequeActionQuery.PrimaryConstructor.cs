/*
 * Returns one action result for cheques, selected by the same values the cheque list query uses.
 * The query inherits an action footer model in place of the filter model, and repeats the
 * direction, operation types, guarantee flag and selection criteria. The handler passes the action
 * footer first, then those values, the token's current year and EndSalMali, and the filter. It
 * returns the repository's result unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries;

public class GetChequeActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<ChequeActionDto>>
{
    public bool IsChequeIn { get; set; }
    public IEnumerable<TrsOperationType>? TrsOperationTypes { get; set; }
    public bool? IsGaurantee { get; set; }
    public string? SelectionCriteria { get; set; }
}

internal sealed class GetChequeDetailActionQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    : IRequestHandler<GetChequeActionQuery, BaseCommandResponse<ChequeActionDto>>
{
    public async Task<BaseCommandResponse<ChequeActionDto>> Handle(GetChequeActionQuery request,
        CancellationToken cancellationToken)
    {
        // Unlike the list handler, this call sends no sort or page number, and no dates are
        // converted afterwards.
        var result = await unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository
            .GetChequeActionAsync(request.ActionFooter,
                request.IsChequeIn, request.TrsOperationTypes, request.IsGaurantee,
                tokenHelper.LoginInfo.CurrentYear.ToShort(), tokenHelper.LoginInfo.EndSalMali,
                request.SelectionCriteria,
                request.Filter);
        return new BaseCommandResponse<ChequeActionDto>
        {
            Data = result
        };
    }
}
