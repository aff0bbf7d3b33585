/*
 * Forwards IsSale, Filter, Sort and PageNo to DocumentTypeRepository.GetAllAsync and wraps the
 * resulting ResultSet in a response with no message. The delete validator calls the same method
 * with no arguments and reads its Result.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;

internal sealed class GetAllDocumentTypeQueryHandler : IRequestHandler<GetAllDocumentTypeQuery, BaseCommandResponse<ResultSet<DocumentTypeDto>>>
{
    private IUnitOfWorkContext? _unitOfWorkContext = null;
    public GetAllDocumentTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<DocumentTypeDto>>> Handle(GetAllDocumentTypeQuery request, CancellationToken cancellationToken)
    {
        // The ! operators assume the context and its unit of work are non-null. No check is made,
        // so a null would throw here.
        var result = await _unitOfWorkContext!.GetUnitOfWork()!.DocumentTypeRepository.GetAllAsync(isSale: request.IsSale, filter: request.Filter, sort: request.Sort, pageNumber: request.PageNo);
        return new BaseCommandResponse<ResultSet<DocumentTypeDto>>
        {
            Data = result
        };
    }
}
