/*
 * Fetches formula items for one product, optionally narrowed to a product property, using the
 * combo search text and selected code inherited from ComboItemParamDto. It returns the
 * repository's result set unchanged inside a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;

public class GetFormulaItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<FormulaItemDto>>>
{
    public long ProductCode { get; set; }
    /// <summary>
    /// A null value leaves the property filter unset and is forwarded as null to GetItemsAsync.
    /// </summary>
    public long? ProductPropertyCode { get; set; }
}

internal sealed class GetFormulaItemsQueryHandler : IRequestHandler<GetFormulaItemsQuery, BaseCommandResponse<ResultSet<FormulaItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetFormulaItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<FormulaItemDto>>> Handle(GetFormulaItemsQuery request, CancellationToken cancellationToken)
    {
        // Search and SelectedCode come from the ComboItemParamDto base, and all four values go to
        // the repository in this order.
        var result = await _unitOfWorkContext.GetUnitOfWork().FormulaRepository.GetItemsAsync(request.ProductCode, request.ProductPropertyCode, request.Search, request.SelectedCode);

        var response = new BaseCommandResponse<ResultSet<FormulaItemDto>>
        {
            Data = result
        };

        return response;
    }
}
