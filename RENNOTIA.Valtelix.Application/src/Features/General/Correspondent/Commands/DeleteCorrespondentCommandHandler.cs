/*
 * Deletes a correspondent by code, then tries to delete its linked detail account through MediatR.
 * The correspondent is read before the delete so that its DetailAccountCode is still known
 * afterwards. An exception in the detail-account step is discarded, and Data stays true once the
 * repository calls finish.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

internal sealed class DeleteCorrespondentCommandHandler : IRequestHandler<DeleteCorrespondentCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;

    public DeleteCorrespondentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteCorrespondentCommand request, CancellationToken cancellationToken)
    {

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var correspondent = await unitOfWork.CorrespondentRepository.GetAsync(request.Code, false);

        var message = "";

        await unitOfWork.CorrespondentRepository.DeleteAsync(request.Code, false);

        // Any exception raised while building or sending the detail-account delete is caught and
        // dropped, so message stays empty.
        try
        {
            //حذف حساب تفصیل مخاطب در صورت وجود
            var detailAccountResponse = await _mediator.Send(new DeleteDetailAccountCommand
            {
                Code = correspondent.DetailAccountCode
            }, cancellationToken);

            message = detailAccountResponse.Message;
        }
        catch { }
       
        // A non-empty detail-account message is appended after an HTML line break. For example,
        // success text "S" and message "M" give "S<br/>M", and an empty message gives just "S".
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.DeleteCustomerWasSuccessful + (message.IsNotEmpty() ? "<br/>" + message : "")
        };
    }
}
