/*
 * Computes a correspondent's account balance. It looks up the correspondent and builds a
 * GetAccountBalanceQuery from its detail account code plus the caller's optional subsidiary,
 * cost-center and project codes. It sends that query through the mediator and rounds the returned
 * decimal to the logged-in user's base-currency decimal count.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries;

public class GetCorrespondentBalanceQuery : IRequest<BaseCommandResponse<decimal>>
{
    public long Code { get; set; }
    public long? ProjectAccountCode { get; set; }
    public long? CostCenterAccountCode { get; set; }
    public long? SubsidiaryAccountCode { get; set; }
    
}

internal sealed class GetCorrespondentBalanceQueryHandler : IRequestHandler<GetCorrespondentBalanceQuery, BaseCommandResponse<decimal>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private ITokenHelper _tokenHelper;

    public GetCorrespondentBalanceQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<decimal>> Handle(GetCorrespondentBalanceQuery request, CancellationToken cancellationToken)
    {
        // The correspondent's DetailAccountCode, not the request's Code, identifies the account in
        // the balance query.
        var correspondent= await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetAsync(request.Code);
        var query = new GetAccountBalanceQuery()
        {
            Account = new()
            {
                SubsidiaryCode = request.SubsidiaryAccountCode,
                DetailCode = correspondent.DetailAccountCode,
                CostCenterCode=request.CostCenterAccountCode,
                ProjectCode=request.ProjectAccountCode,
            }
        };
        var response = await _mediator.Send(query, cancellationToken);

        // Math.Round on a decimal rounds half to even, so with 2 decimals 10.125 gives 10.12 and
        // 10.135 gives 10.14.
        return new BaseCommandResponse<decimal>
        {
            Data = Math.Round(response.Data, _tokenHelper.LoginInfo.BaseCurrencyDecimalCount)
        };
    }

}
