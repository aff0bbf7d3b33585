/*
 * Answers the document-type parent items query by passing its IsSale flag to the document type
 * repository and returning the resulting ResultSet of parents in Data.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentTypeParent.Queries;
internal sealed class GetDocumentTypeParentItemsQueryHandler : IRequestHandler<GetDocumentTypeParentItemsQuery, BaseCommandResponse<ResultSet<DocumentTypeParentDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetDocumentTypeParentItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<DocumentTypeParentDto>>> Handle(GetDocumentTypeParentItemsQuery request, CancellationToken cancellationToken)
    {
            // The handler does no filtering of its own; GetParentItemsAsync decides how IsSale
            // narrows the parent items.
            var data = await _unitOfWorkContext.GetUnitOfWork().DocumentTypeRepository.GetParentItemsAsync(request.IsSale);

            return new BaseCommandResponse<ResultSet<DocumentTypeParentDto>>()
            {
                Data = data
            };
    }
}
