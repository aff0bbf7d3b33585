/*
 * Loads one accounting document by fiscal year, number and note flag, then fills its attachment
 * list before returning it.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public class GetDocumentQuery : IRequest<BaseCommandResponse<DocumentDto>>
{
    #region Properties

    public long Number { get; set; }
    public bool IsNote { get; set; }
    public short FiscalYear { get; set; }

    #endregion
}

internal sealed class
    GetDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetDocumentQuery,
    BaseCommandResponse<DocumentDto>>
{
    #region Fields

    private readonly IUnitOfWorkContext _UnitOfWorkContext = unitOfWorkContext;

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<DocumentDto>> Handle(
        GetDocumentQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _UnitOfWorkContext.GetUnitOfWork();
        var result =
            await unitOfWork.DocumentRepository.GetAsync(request.FiscalYear, request.Number, request.IsNote);

        // Attachments are looked up under the Accounting module with the key "Number;FiscalYear"
        // taken from the loaded document, e.g. number 105 in fiscal year 3 gives "105;3". The note
        // flag comes from the document's State being Note, not from request.IsNote.
        var attachments = await unitOfWork.AttachmentRepository.GetByKeyAsync(
            Domain.Enums.SystemModule.Accounting,
            result.Number + ";" + result.FiscalYear,
            result.State == DocumentState.Note);

        // The loaded list replaces Attachments on the returned DTO.
        result.Attachments = attachments;

        return new BaseCommandResponse<DocumentDto>
        {
            Data = result
        };
    }

    #endregion
}
