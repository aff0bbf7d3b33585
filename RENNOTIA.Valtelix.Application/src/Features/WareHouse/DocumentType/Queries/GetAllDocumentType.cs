/*
 * Returns one page of document types. The query adds an optional IsSale flag to the FilterModel
 * paging fields. The handler passes IsSale, Filter, Sort and PageNo to the repository and wraps
 * the ResultSet it gets back.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;

public class GetAllDocumentTypeQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<DocumentTypeDto>>>
{
    public bool? IsSale { get; set; }
}

internal sealed class GetAllDocumentTypeQueryHandler : IRequestHandler<GetAllDocumentTypeQuery, BaseCommandResponse<ResultSet<DocumentTypeDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllDocumentTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<DocumentTypeDto>>> Handle(GetAllDocumentTypeQuery request,
        CancellationToken cancellationToken)
    {
        // No filtering or defaulting happens here. A null IsSale is passed through unchanged, and
        // the repository decides what it means.
        var list = await _unitOfWorkContext.GetUnitOfWork().DocumentTypeRepository
            .GetAllAsync(request.IsSale, request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<DocumentTypeDto>>
        {
            Data = list
        };
    }
}
