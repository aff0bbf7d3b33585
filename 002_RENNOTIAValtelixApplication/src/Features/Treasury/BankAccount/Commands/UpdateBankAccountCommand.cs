using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands
{
    public class UpdateBankAccountCommand : BankAccountParamDto, IRequest<BaseCommandResponse<bool>>
    {


        public long Code { get; set; }

    }


    /// <summary>
    /// Updates a bank account and renames its linked detail account when the name changes.
    /// </summary>
    internal sealed class UpdateBankAccountCommandHandler : IRequestHandler<UpdateBankAccountCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private ITranslate _translate;
        private IMediator _mediator;

        public UpdateBankAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateBankAccountCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The stored record supplies the fallback detail account code and the values for the
            // rename below.
            var bank = await unitOfWork.BankAccountRepository.GetAsync(request.Code);

            // An empty DetailAccountCode keeps the existing link, which also keeps .Value below
            // from throwing.
            if (!request.DetailAccountCode.HasValue)
            {
                request.DetailAccountCode = bank.DetailAccountCode;
            }

            // The rename is sent only when the name differs. It targets the stored detail account
            // (bank.DetailAccountCode and DetailAccountId), not a code newly given in the request,
            // and keeps the stored currency.
            if (request.Name != bank.Name)
            {
                await _mediator.Send(new UpdateDetailAccountCommand()
                {
                    Code = bank.DetailAccountCode,
                    Name = request.Name,
                    Id = bank.DetailAccountId,
                    CurrencyTypeCode = bank.CurrencyTypeCode
                }, cancellationToken);
            }


            // Unlike the create handler, the active flag here comes from request.IsActive.
            var entity = new Domain.Entities.Treasury.BankAccount(request.Name
            , request.DetailAccountCode.Value, request.CashSubsidiaryAccountCode
            , request.PayableChequeSubsidiaryAccountCode
            , request.FloatingChequeSubsidiaryAccountCode
            , request.GuaranteeSubsidiaryAccountCode
            , request.Address
            , request.Summary, request.Code, request.IsActive);

            await unitOfWork.BankAccountRepository.UpdateAsync(entity);
            await unitOfWork.BankAccountRepository.InsertLogAsync(_translate.GetValue("ویرایش حساب بانکی")
                , "Edit", request.Code.ToString());

            return new BaseCommandResponse<bool>() { Data = true, Message = string.Format(_translate.Format_Bank_EditSuccessfully, request.Name ) };
        }
    }
}
