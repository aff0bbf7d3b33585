/*
 * Brings a document's attachments in line with the request by sending attachment commands through
 * the mediator in three passes: deletes first, then creates, then updates. Each item's Code and
 * IsDeleted flag choose its pass. Positive codes marked deleted are removed, unmarked items with
 * data and a null or negative code are created, and unmarked positive codes are updated. Commands
 * are awaited one at a time, and their responses are never inspected. A null Attachments list
 * sends nothing and still returns true.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands
{
    internal sealed class UpdateDocumentAttachmentCommandHandler(IMediator mediator) : IRequestHandler<UpdateDocumentAttachmentCommand, BaseCommandResponse<bool>>
    {
        public async Task<BaseCommandResponse<bool>> Handle(UpdateDocumentAttachmentCommand request, CancellationToken cancellationToken)
        {
            #region delete links

            // Items marked deleted whose code is null, zero or negative are skipped and get no
            // command.
            var deleteAttachments = request.Attachments?.Where(x => x.IsDeleted && x.Code > 0).ToList();
            if (deleteAttachments != null)
                foreach (var attachment in deleteAttachments)
                {
                    await mediator.Send(new DeleteAttachmentCommand
                    {
                        Code = attachment.Code!.Value,
                    });
                }


            #endregion

            #region new links

            // Example: an item with Code -3, ten bytes of Data and IsDeleted false is created,
            // while the same item with empty Data is sent nowhere. A code of 0 fits none of the
            // three passes, so that item is ignored.
            var addAttachments = request.Attachments?.Where(x => x.IsDeleted.Not() && x.Data is { Length: > 0 } && (x.Code == null || x.Code < 0)).ToList();

            if (addAttachments != null)
                foreach (var attachment in addAttachments)
                {
                    await mediator.Send(new CreateAttachmentCommand
                    {
                        Data = attachment.Data,
                        FileName = attachment.FileName,
                        IsNote = request.IsNote,
                        IssuerSystem = SystemModule.Accounting,
                        Key = request.Key
                    });
                }

            #endregion

            #region update

            var updateAttachments = request.Attachments?.Where(x => x.IsDeleted.Not() && x.Code > 0).ToList();

            if (updateAttachments != null)
                foreach (var attachment in updateAttachments)
                {
                    // Sends only the note flag, issuer and key for an existing code, so any
                    // FileName or Data on the item is not passed along.
                    await mediator.Send(new UpdateAttachmentCommand
                    {
                        IsNote = request.IsNote,
                        IssuerSystem = SystemModule.Accounting,
                        Key = request.Key,
                        Code = attachment.Code!.Value
                    });
                }


            #endregion

            // Returns true unconditionally, and any exception thrown by a send propagates before
            // this point.
            return new BaseCommandResponse<bool>
            {
                Data = true
            };
        }
    }
}
