/*
 * Single-item request that identifies a document type by its integer Code.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;

public class GetDocumentTypeQuery : IRequest<BaseCommandResponse<DocumentTypeDto>>
{
    public int Code { get; set; }
}
