/*
 * Creates a bank account, first creating its linked detail account when the request names none,
 * then inserts the account and writes a log entry. The detail account comes from sending
 * CreateDetailAccountCommand through IMediator. Its code is written back into the request before
 * the BankAccount entity is built. The insert and the log both go through the bank account
 * repository of the current unit of work. The response carries the entity's Code with a formatted
 * success message.
 */
namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using MediatR;

internal sealed class CreateBankAccountCommandHandler : IRequestHandler<CreateBankAccountCommand, BaseCommandResponse<long>>
{
    #region Fields...

    private IUnitOfWorkContext _unitOfWorkContext;
    private IMediator _mediator;
    private readonly ITranslate _translate;

    #endregion

    #region Constructor...

    public CreateBankAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _translate = translate;
    }

    #endregion

    #region Actions...

    public async Task<BaseCommandResponse<long>> Handle(CreateBankAccountCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        if (request.DetailAccountCode == null)
        {
            // Null group or currency codes become 0 through GetValueOrDefault. For example, a
            // request with no DetailAccountGroupCode sends GroupCode 0 together with the bank's
            // Name.
            DetailAccountDto detailAccount = (await _mediator.Send(new CreateDetailAccountCommand { GroupCode = request.DetailAccountGroupCode.GetValueOrDefault(), Name = request.Name, CurrencyTypeCode = request.CurrencyTypeCode.GetValueOrDefault() }, cancellationToken)).Data;
            request.DetailAccountCode = detailAccount.Code;
        }

        // The cast to long holds here because the detail code was either given or filled in just
        // above. The request's own Code is passed through as well.
        var model = new Domain.Entities.Treasury.BankAccount(request.Name, (long)request.DetailAccountCode,
                                                                 request.CashSubsidiaryAccountCode,
                                                                 request.PayableChequeSubsidiaryAccountCode,
                                                                 request.FloatingChequeSubsidiaryAccountCode,
                                                                 request.GuaranteeSubsidiaryAccountCode,
                                                                 request.Address,
                                                                 request.Summary,request.Code,true);

        await unitOfWork.BankAccountRepository.InsertAsync(model);

        // The log records the action as "Ins" with the account code as text, read from the entity
        // after the insert.
        await unitOfWork.BankAccountRepository.InsertLogAsync(_translate.GetValue("ایجاد حساب بانکی"), "Ins", model.Code.ToString());

        BaseCommandResponse<long> response = new BaseCommandResponse<long>();
        response.Data = model.Code;
        // The success text is a format string filled in with the request's Name.
        response.Message = string.Format(_translate.Format_Bank_InsertSuccessfully, request.Name);

        return response;
    }

    #endregion
}
