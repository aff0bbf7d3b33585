/*
 * Carries a DocumentTypeParent enum value used to select one CodeNameModel.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;

public class GetTopDocumentTypeByParentQuery : IRequest<BaseCommandResponse<CodeNameModel>>
{
    public Enums.WareHouse.DocumentTypeParent ParentCode { get; set; }
}
