/*
 * Deletes a bank account, logs the deletion, and then tries to delete its linked detail account
 * through IMediator. The account is read before it is deleted because its Name and
 * DetailAccountCode are used afterwards. Any failure in the detail-account step is swallowed, so
 * the account deletion still reports success.
 */
namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;

using RENNOTIA.Valtelix.Application.Responses;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using MediatR;
using global::Utils;

using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;

internal sealed class DeleteBankAccountCommandHandler : IRequestHandler<DeleteBankAccountCommand, BaseCommandResponse<bool>>
{
    #region Fields...

    private IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private IMediator _mediator;


    #endregion

    #region Constructor...

    public DeleteBankAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
    }

    #endregion

    #region Actions...

    public async Task<BaseCommandResponse<bool>> Handle(DeleteBankAccountCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Starts empty so the response has nothing to append unless the detail-account step sets
        // it.
        string message = "";

        BankAccountDto bank = await unitOfWork.BankAccountRepository.GetAsync(request.Code);

        await unitOfWork.BankAccountRepository.DeleteAsync(request.Code);
        await unitOfWork.BankAccountRepository.InsertLogAsync(_translate.GetValue("حذف حساب بانکی"), "Del", request.Code.ToString());

        //حذف حساب تفصیل
        try
        {
            // Any exception from the detail-account command leaves message empty, and the response
            // then has no extra line.
            var commandResponse = await _mediator.Send(new DeleteDetailAccountCommand { Code = bank.DetailAccountCode }, cancellationToken);
            message = commandResponse.Message;
        }
        catch
        {
        }


        BaseCommandResponse<bool> response = new BaseCommandResponse<bool>();
        response.Data = true;
        // When the detail-account step returned a message, it is added after an HTML line break.
        // The result is the formatted bank text, then "<br/>", then that message.
        response.Message = string.Format(_translate.Format_Bank_DeleteSuccessfully, bank.Name) + (message.IsNotEmpty() ? "<br/>" + message : "");
        
        return response;
    }

    #endregion
}
