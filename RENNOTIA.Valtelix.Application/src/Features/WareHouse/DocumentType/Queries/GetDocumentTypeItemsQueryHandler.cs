/*
 * Passes the four optional filters, along with Search and SelectedCode, to
 * DocumentTypeRepository.GetItemsAsync. It returns the ResultSet of DocumentTypeItemDto as Data
 * with no message.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;

internal sealed class GetDocumentTypeItemsQueryHandler : IRequestHandler<GetDocumentTypeItemsQuery, BaseCommandResponse<ResultSet<DocumentTypeItemDto>>>
{
    private IUnitOfWorkContext? _unitOfWorkContext = null;
    public GetDocumentTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<DocumentTypeItemDto>>> Handle(GetDocumentTypeItemsQuery request, CancellationToken cancellationToken)
    {
        // Named arguments keep each value tied to its parameter whatever the repository's
        // parameter order. Null filters are forwarded as null, not replaced with defaults.
        var result = await _unitOfWorkContext!.GetUnitOfWork()!.DocumentTypeRepository.GetItemsAsync(
            isSale: request.IsSale,
            parentCode: request.ParentCode,
            stateInOut: request.StateInOut,
            isInventoryEffectable: request.IsInventoryEffectable,
            search: request.Search,
            selectedCode: request.SelectedCode);
        return new BaseCommandResponse<ResultSet<DocumentTypeItemDto>>
        {
            Data = result
        };
    }
}
