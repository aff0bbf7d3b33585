/*
 * Handles CreateAttachmentCommand. It builds an Attachment entity from the command and inserts it
 * through the attachment repository of the default unit of work. It then returns the entity's
 * Code. No exception is caught, so insert failures reach the caller directly, unlike the token
 * handlers.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers; // تغییر
using RENNOTIA.Valtelix.Application.Contracts.IRepositories; // تغییر
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Shared.Common;

namespace RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;

internal sealed class CreateAttachmentCommandHandler : IRequestHandler<CreateAttachmentCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;        		

    public CreateAttachmentCommandHandler(
        IUnitOfWorkContext unitOfWorkContext, 
        ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    	
    public async Task<BaseCommandResponse<long>> Handle(CreateAttachmentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The fourth constructor argument is fixed to an empty string; the other values come
        // straight from the command.
        var attachment = new Domain.Entities.General.Attachment(request.IssuerSystem,request.Key,request.Data,"",request.FileName);
        await unitOfWork.AttachmentRepository.InsertAsync(attachment, request.IsNote);
        // Code is read from the entity only after InsertAsync has completed, so it reflects
        // whatever state the insert left on it.
        return new BaseCommandResponse<long>() { Data=(attachment.Code)};

    }
}
