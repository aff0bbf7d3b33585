/*
 * Request for the parent list as DocumentTypeParentDto items, carrying an optional IsSale flag.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentTypeParent.Queries;

public class GetDocumentTypeParentItemsQuery : IRequest<BaseCommandResponse<ResultSet<DocumentTypeParentDto>>>
{
    public bool? IsSale { get; set; }
}
