/*
 * Looks up one document type by Code with DocumentTypeRepository.GetAsync and wraps the
 * DocumentTypeDto in a response. The update validator treats a null from this same call as not
 * found. Here a null is simply returned as Data, with no failure or message.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;

internal sealed class GetDocumentTypeQueryHandler : IRequestHandler<GetDocumentTypeQuery, BaseCommandResponse<DocumentTypeDto>>
{
    private IUnitOfWorkContext? _unitOfWorkContext = null;
    public GetDocumentTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<DocumentTypeDto>> Handle(GetDocumentTypeQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext!.GetUnitOfWork()!.DocumentTypeRepository.GetAsync(request.Code);
        return new BaseCommandResponse<DocumentTypeDto>
        {
            Data = result
        };
    }
}
