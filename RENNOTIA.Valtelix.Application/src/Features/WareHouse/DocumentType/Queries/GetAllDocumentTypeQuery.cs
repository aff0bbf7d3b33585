/*
 * Paged listing request built on FilterModel, adding an optional IsSale flag passed through
 * unchanged.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;

public class GetAllDocumentTypeQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<DocumentTypeDto>>>
{
    public bool? IsSale { get; set; }
}
