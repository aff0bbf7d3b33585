/*
 * Updates a bank account in three steps. The stored account is read, the linked detail account is
 * renamed through MediatR when the name changes, and a new BankAccount entity built from the
 * request replaces the stored one. The stored row supplies a missing detail account code. A log
 * entry is then written and a translated success message naming the account is returned.
 */
namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using MediatR;

/// <summary>
/// Updates a bank account, keeping the linked detail account's name in step.
/// </summary>
internal sealed class UpdateBankAccountCommandHandler : IRequestHandler<UpdateBankAccountCommand, BaseCommandResponse<bool>>
{
    #region Fields...

    /// <summary>
    /// _unitOfWorkContext and _mediator are not readonly, unlike _translate, though all are set
    /// only in the constructor.
    /// </summary>
    private IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private IMediator _mediator;


    #endregion

    #region Constructor...

    public UpdateBankAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
    }

    #endregion

    #region Actions...

    public async Task<BaseCommandResponse<bool>> Handle(UpdateBankAccountCommand request, CancellationToken cancellationToken)
    {
        // One unit of work serves the read, the update and the log.
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The account must exist, since bank is used below without a null check.
        BankAccountDto bank = await unitOfWork.BankAccountRepository.GetAsync(request.Code);
        // A missing detail account code keeps the stored one, so the cast when building the entity
        // does not see null.
        if (request.DetailAccountCode == null)
            request.DetailAccountCode = bank.DetailAccountCode;

        //در صورت تغییر نام در آن انجام شود
        if (request.Name != bank.Name)
        {
            //حسابهای تفصیل
            await _mediator.Send(new UpdateDetailAccountCommand { Code = bank.DetailAccountCode, Name = request.Name, Id = bank.DetailAccountId, CurrencyTypeCode = bank.CurrencyTypeCode }, cancellationToken);
        }

        // IsActive comes from the request here, unlike creation which always sets it active.
        var model = new Domain.Entities.Treasury.BankAccount(request.Name,
                                                                (long)request.DetailAccountCode,
                                                                 request.CashSubsidiaryAccountCode,
                                                                 request.PayableChequeSubsidiaryAccountCode,
                                                                 request.FloatingChequeSubsidiaryAccountCode,
                                                                 request.GuaranteeSubsidiaryAccountCode,
                                                                 request.Address,
                                                                 request.Summary,
                                                                request.Code,
                                                                request.IsActive);

        // Runs after any detail-account rename, so the rename has already been sent by the time
        // this update is attempted.
        await unitOfWork.BankAccountRepository.UpdateAsync(model);

        // The log uses the action Edit and the account code as its key text.
        await unitOfWork.BankAccountRepository.InsertLogAsync(_translate.GetValue("ویرایش حساب بانکی"), "Edit", request.Code.ToString());

        BaseCommandResponse<bool> response = new BaseCommandResponse<bool>();
        response.Data = true;
        // The message uses the new name from the request, not the stored one.
        response.Message = string.Format(_translate.Format_Bank_EditSuccessfully, request.Name);
        return response;
    }

    #endregion
}
