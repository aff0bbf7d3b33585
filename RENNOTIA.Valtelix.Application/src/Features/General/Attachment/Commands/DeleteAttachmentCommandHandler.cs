/*
 * Handles DeleteAttachmentCommand by passing the code to the attachment repository's DeleteAsync
 * on the default unit of work. It reports true once that call finishes.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers; // تغییر
using RENNOTIA.Valtelix.Application.Contracts.IRepositories; // تغییر
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;

internal sealed class DeleteAttachmentCommandHandler : IRequestHandler<DeleteAttachmentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;        		

    public DeleteAttachmentCommandHandler(
        IUnitOfWorkContext unitOfWorkContext, 
        ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    	
    public async Task<BaseCommandResponse<bool>> Handle(DeleteAttachmentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.AttachmentRepository.DeleteAsync(request.Code);
        // True only means DeleteAsync returned without throwing. A thrown exception propagates,
        // because no try/catch surrounds the call.
        return new BaseCommandResponse<bool> { Data = true };

    }
}
