/*
 * Applies a list of attachment changes to an owner identified by the request's Key. Each entry is
 * sorted by its IsDeleted flag, its Code and its Data into a delete, create or update group. Each
 * group is then sent one command at a time through the mediator: deletes first, then creates, then
 * updates. An entry with Code equal to zero, or a non-deleted entry with no positive Code and no
 * data, falls into none of the groups and is ignored.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands
{
    internal sealed class UpdateDocumentAttachmentCommandHandler : IRequestHandler<UpdateDocumentAttachmentCommand, BaseCommandResponse<bool>>
    {
        private readonly IMediator _mediator;

        public UpdateDocumentAttachmentCommandHandler(IMediator mediator)
        {
            _mediator = mediator;
        }
        
        /// <summary>
        /// The results of the sent commands are not inspected, so the handler reports true once
        /// every command has been sent.
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(UpdateDocumentAttachmentCommand request,
            CancellationToken cancellationToken)
        {
            // attachment delete
            var attachmentDeletes = request.Attachments?
                .Where(x => x.IsDeleted && x.Code > 0)
                .ToList();

            // A null Attachments list leaves all three groups null, so nothing is sent.
            if (attachmentDeletes != null)
            {
                // Only entries that already exist, shown by a positive Code, can be deleted; a
                // deleted entry with a null or negative Code is simply dropped.
                foreach (var attachment in attachmentDeletes)
                {
                    await _mediator.Send(new DeleteAttachmentCommand
                    {
                        Code = attachment.Code.Value
                    });
                }
            }

            // create attachment
            var attachmentCreates = request.Attachments?
                .Where(x => !x.IsDeleted && x.Data is { Length: > 0 } && (x.Code == null || x.Code < 0))
                .ToList();

            // New entries are those with non-empty Data and a null or negative Code, so a
            // client-side temporary negative code still counts as new.
            if (attachmentCreates != null)
            {
                foreach (var attachment in attachmentCreates)
                {
                    await _mediator.Send(new CreateAttachmentCommand
                    {
                        Data = attachment.Data,
                        FileName = attachment.FileName,
                        IsNote = request.IsNote,
                        IssuerSystem = SystemModule.Accounting,
                        Key = request.Key
                    });
                }
            }

            // attachment update
            var attachmentUpdates = request.Attachments?
                .Where(x => !x.IsDeleted && x.Code > 0)
                .ToList();

            // An update sends only the owner Key, IsNote and Code, never Data, so the stored file
            // content of an existing attachment stays unchanged.
            if (attachmentUpdates != null)
            {
                foreach (var attachment in attachmentUpdates)
                {
                    await _mediator.Send(new UpdateAttachmentCommand
                    {
                        IsNote = request.IsNote,
                        IssuerSystem = SystemModule.Accounting,
                        Key = request.Key,
                        Code = attachment.Code.Value
                    });
                }
            }

            return new BaseCommandResponse<bool> { Data = true };
        }
    }

}
