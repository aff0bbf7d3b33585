/*
 * Deletes a correspondent by code and then asks the mediator to delete its linked detail account.
 * The record is read before the delete so its DetailAccountCode is still known afterwards. An
 * exception from the detail-account step is swallowed. Once the repository delete returns, the
 * response has Data = true, and the detail-account message is added when there is one.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
using TextExtensions = Utils.TextExtensions;
namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

internal sealed class DeleteCorrespondentCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate,
    IMediator mediator) : IRequestHandler<DeleteCorrespondentCommand, BaseCommandResponse<bool>>
{
    public async System.Threading.Tasks.Task<BaseCommandResponse<bool>> Handle(DeleteCorrespondentCommand request,
        System.Threading.CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Must run before the delete on the next line, because the detail account code is taken
        // from this record.
        var correspondent = await unitOfWork.CorrespondentRepository.GetAsync(request.Code);
        var message = "";
        await unitOfWork.CorrespondentRepository.DeleteAsync(request.Code);
        #region DetailAccount

        try
        {
            var result =
                await mediator.Send(new DeleteDetailAccountCommand() { Code = correspondent.DetailAccountCode },
                    cancellationToken);
            // If the send throws, message stays empty and the success text is returned alone;
            // otherwise that message is appended after an HTML line break.
            message = result.Message;
        }
        catch
        {

        }

        #endregion
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.DeleteCustomerWasSuccessful + (message.IsNotEmpty() ? "<br/>" + message : "")
        };
    }
}
