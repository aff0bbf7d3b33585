/*
 * Combo-list request that adds four optional filters to the Search and SelectedCode inherited from
 * ComboItemParamDto. The handler passes each value to GetItemsAsync unchanged.
 */
using System.Text.Json.Serialization;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;

public class GetDocumentTypeItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<DocumentTypeItemDto>>>
{
    public bool? IsSale { get; set; }
    public int? ParentCode { get; set; }
    public StateInOut? StateInOut { get; set; }
    public bool? IsInventoryEffectable { get; set; }
}
