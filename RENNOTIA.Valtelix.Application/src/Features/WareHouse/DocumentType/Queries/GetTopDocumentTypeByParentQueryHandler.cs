/*
 * Passes the enum ParentCode unchanged to DocumentTypeRepository.GetTopByParentAsync and returns
 * its CodeNameModel as Data with no message. The repository decides which single item is returned.
 * This ParentCode is an enum, unlike the int? ParentCode on GetDocumentTypeItemsQuery.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;

internal sealed class GetTopDocumentTypeByParentQueryHandler : IRequestHandler<GetTopDocumentTypeByParentQuery, BaseCommandResponse<CodeNameModel>>
{
    private IUnitOfWorkContext? _unitOfWorkContext = null;
    public GetTopDocumentTypeByParentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CodeNameModel>> Handle(GetTopDocumentTypeByParentQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext!.GetUnitOfWork()!.DocumentTypeRepository.GetTopByParentAsync(request.ParentCode);
        return new BaseCommandResponse<CodeNameModel>
        {
            Data = result
        };
    }
}
