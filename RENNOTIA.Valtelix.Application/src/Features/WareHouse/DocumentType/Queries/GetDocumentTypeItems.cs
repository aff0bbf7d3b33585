/*
 * Supplies document type entries for a selection list. The query combines the Search and
 * SelectedCode fields of ComboItemParamDto with four optional filters, and the handler forwards
 * all six to the repository in a single call.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;

public class GetDocumentTypeItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<DocumentTypeItemDto>>>
{
    /// <summary>
    /// All four filters are nullable and go to the repository as they are; this handler sets no
    /// defaults for them.
    /// </summary>
    public bool? IsSale { get; set; }
    public int? ParentCode { get; set; }
    public StateInOut? StateInOut { get; set; }
    public bool? IsInventoryEffectable { get; set; }
}

internal sealed class GetDocumentTypeItemsQueryHandler : IRequestHandler<GetDocumentTypeItemsQuery, BaseCommandResponse<ResultSet<DocumentTypeItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetDocumentTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<DocumentTypeItemDto>>> Handle(GetDocumentTypeItemsQuery request, CancellationToken cancellationToken)
    {
        // The arguments are positional. The two nullable bools, IsSale and IsInventoryEffectable,
        // could be swapped without a compile error, so keep this order matched to GetItemsAsync.
        var list = await _unitOfWorkContext.GetUnitOfWork().DocumentTypeRepository.GetItemsAsync(request.IsSale, request.ParentCode, request.StateInOut, request.IsInventoryEffectable, request.Search, request.SelectedCode);
        return new BaseCommandResponse<ResultSet<DocumentTypeItemDto>>
        {
            Data = list
        };
    }
}
