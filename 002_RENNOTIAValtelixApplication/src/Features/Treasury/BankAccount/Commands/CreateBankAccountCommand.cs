using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands
{
    /// <summary>
    /// Carries the bank account fields from BankAccountParamDto plus an optional Code, which goes
    /// to the entity constructor as given.
    /// </summary>
    public class CreateBankAccountCommand : BankAccountParamDto, IRequest<BaseCommandResponse<long>>
    {
        public long? Code { get; set; }
    }

    internal sealed class CreateBankAccountCommandHandler : IRequestHandler<CreateBankAccountCommand, BaseCommandResponse<long>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private IMediator _mediator;
        private ITranslate _translate;

        public CreateBankAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext
            , IMediator mediator
            , ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateBankAccountCommand request, CancellationToken cancellationToken)
        {

            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // With no detail account supplied, one is created first through
            // CreateDetailAccountCommand, so the bank account always has a ledger detail account.
            // Missing group or currency codes fall back to 0 through GetValueOrDefault.
            if (!request.DetailAccountCode.HasValue)
            {
                var response = await _mediator.Send(new CreateDetailAccountCommand()
                {
                    GroupCode = request.DetailAccountGroupCode.GetValueOrDefault(),
                    Name = request.Name,
                    CurrencyTypeCode = request.CurrencyTypeCode.GetValueOrDefault()
                }, cancellationToken);
                // Written back onto the request so that DetailAccountCode.Value below cannot
                // throw.
                request.DetailAccountCode = response.Data.Code;
            }

            // The last argument is true, so a new account always starts active; request.IsActive
            // is not read here.
            var entity = new Domain.Entities.Treasury.BankAccount(request.Name
            , request.DetailAccountCode.Value
            , request.CashSubsidiaryAccountCode
            , request.PayableChequeSubsidiaryAccountCode
            , request.FloatingChequeSubsidiaryAccountCode
            , request.GuaranteeSubsidiaryAccountCode
            , request.Address
            , request.Summary, request.Code, true);

            await unitOfWork.BankAccountRepository.InsertAsync(entity);
            // The log entry records entity.Code, which is read only after the insert has run.
            await unitOfWork.BankAccountRepository.InsertLogAsync(_translate.GetValue("ایجاد حساب بانکی"), "Ins", entity.Code.ToString());

            return new BaseCommandResponse<long>()
            {
                Data = entity.Code,
                Message = string.Format(_translate.Format_Bank_InsertSuccessfully, request.Name)
            };
        }
    }
}
