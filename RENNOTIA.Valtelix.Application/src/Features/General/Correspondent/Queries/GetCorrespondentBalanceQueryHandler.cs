/*
 * Returns a correspondent's account balance. It looks up the correspondent, combines its detail
 * account code with the request's subsidiary, cost center and project codes in a
 * GetAccountBalanceQuery, and sends that through MediatR. The balance is rounded to the login's
 * base-currency decimal count before it is returned.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    internal sealed class GetCorrespondentBalanceQueryHandler : IRequestHandler<GetCorrespondentBalanceQuery, BaseCommandResponse<decimal>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;
        private readonly ITokenHelper _tokenHelper;

        public GetCorrespondentBalanceQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<decimal>> Handle(GetCorrespondentBalanceQuery request, CancellationToken cancellationToken)
        {
            // The lookup must find a correspondent, because its DetailAccountCode is read without
            // a null check.
            var correspondentDto = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetAsync(request.Code, false);

            var getAccountBalanceQuery = new GetAccountBalanceQuery()
            {
                Account = new AccountParamDto()
                {
                    SubsidiaryCode = request.SubsidiaryAccountCode,
                    DetailCode = correspondentDto.DetailAccountCode,
                    CostCenterCode = request.CostCenterAccountCode,
                    ProjectCode = request.ProjectAccountCode

                }
            };
            var result = await _mediator.Send(getAccountBalanceQuery, cancellationToken);
            // Math.Round on a decimal rounds half to even, so with two decimals 12.345 becomes
            // 12.34 and 12.355 becomes 12.36.
            return new BaseCommandResponse<decimal>()
            {
                Data = Math.Round(result.Data, _tokenHelper.LoginInfo.BaseCurrencyDecimalCount)
            };
        }
    }
}
