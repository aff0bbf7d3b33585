/*
 * Looks up one document type for a given parent. The query takes a DocumentTypeParent value, and
 * the handler returns the CodeNameModel that GetTopByParentAsync yields for it, unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;

public class GetTopDocumentTypeByParentQuery : IRequest<BaseCommandResponse<CodeNameModel>>
{
    /// <summary>
    /// The type is the WareHouse DocumentTypeParent enum, written out with its namespace. The
    /// parent is therefore picked from the enum's members rather than passed as a raw number.
    /// </summary>
    public Enums.WareHouse.DocumentTypeParent ParentCode { get; set; }
}

internal sealed class GetTopDocumentTypeByParentQueryHandler : IRequestHandler<GetTopDocumentTypeByParentQuery, BaseCommandResponse<CodeNameModel>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetTopDocumentTypeByParentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CodeNameModel>> Handle(GetTopDocumentTypeByParentQuery request, CancellationToken cancellationToken)
    {
        var entity = await _unitOfWorkContext.GetUnitOfWork().DocumentTypeRepository.GetTopByParentAsync(request.ParentCode);

        return new BaseCommandResponse<CodeNameModel>
        {
            Data = entity
        };
    }
}
