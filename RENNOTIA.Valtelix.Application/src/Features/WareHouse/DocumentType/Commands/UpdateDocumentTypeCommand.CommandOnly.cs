/*
 * Update request: the shared document type fields plus the Code of the row to change.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;

public class UpdateDocumentTypeCommand : DocumentTypeCommandDto, IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}
