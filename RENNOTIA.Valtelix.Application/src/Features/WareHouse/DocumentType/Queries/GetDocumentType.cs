/*
 * Fetches one document type by its code and returns the repository's DocumentTypeDto unchanged
 * inside a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;

public class GetDocumentTypeQuery : IRequest<BaseCommandResponse<DocumentTypeDto>>
{
    public int Code { get; set; }
}

internal sealed class GetDocumentTypeQueryHandler : IRequestHandler<GetDocumentTypeQuery, BaseCommandResponse<DocumentTypeDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetDocumentTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<DocumentTypeDto>> Handle(GetDocumentTypeQuery request,
        CancellationToken cancellationToken)
    {
        // There is no check on the result, so when nothing matches, the response carries whatever
        // the repository returned, with no message set.
        var entity = await _unitOfWorkContext.GetUnitOfWork().DocumentTypeRepository.GetAsync(request.Code);

        return new BaseCommandResponse<DocumentTypeDto>
        {
            Data = entity
        };
    }
}
