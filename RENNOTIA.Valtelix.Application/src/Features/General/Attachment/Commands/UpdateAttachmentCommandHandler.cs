/*
 * Handles UpdateAttachmentCommand. It builds a partial Attachment entity holding only the issuer
 * system, key and code, then passes it with the note flag to the repository's UpdateAsync on the
 * default unit of work. It returns true once the call completes, and exceptions propagate
 * uncaught.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers; // تغییر
using RENNOTIA.Valtelix.Application.Contracts.IRepositories; // تغییر
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;

internal sealed class UpdateAttachmentCommandHandler : IRequestHandler<UpdateAttachmentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;        		

    public UpdateAttachmentCommandHandler(
        IUnitOfWorkContext unitOfWorkContext, 
        ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    	
    public async Task<BaseCommandResponse<bool>> Handle(UpdateAttachmentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The three middle arguments are null, so the entity handed to UpdateAsync has no data, no
        // fourth value and no file name. Only the issuer system, key and code are set.
        var attachment = new Domain.Entities.General.Attachment(request.IssuerSystem,request.Key,null,null,null,request.Code);
              await unitOfWork.AttachmentRepository.UpdateAsync(attachment, request.IsNote);
        
        // Reached only when UpdateAsync did not throw; there is no path that returns false.
        return new BaseCommandResponse<bool>() {Data = true};

    }
}
