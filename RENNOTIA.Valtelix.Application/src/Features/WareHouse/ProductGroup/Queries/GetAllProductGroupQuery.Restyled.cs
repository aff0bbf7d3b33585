/*
 * Lists product groups through a MediatR query. The query adds HasSubGroup to the combo filter
 * fields of FilterComboModel, and the handler passes the whole request to
 * ProductGroupRepository.GetAllAsync. The result comes back untouched as Data, with no Message.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;

public class GetAllProductGroupQuery : FilterComboModel, IRequest<BaseCommandResponse<IEnumerable<ProductGroupDto>>>
{
    /// <summary>
    /// Nullable, so a request can leave this filter unset. The repository receives the full request
    /// and decides how null, true and false affect the list.
    /// </summary>
    public bool? HasSubGroup { get; set; }
}
internal sealed class GetAllProductGroupQueryHandler : IRequestHandler<GetAllProductGroupQuery, BaseCommandResponse<IEnumerable<ProductGroupDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetAllProductGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<ProductGroupDto>>> Handle(GetAllProductGroupQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var result = await unitOfWork.ProductGroupRepository.GetAllAsync(request);

        var response = new BaseCommandResponse<IEnumerable<ProductGroupDto>>
        {
            Data = result
        };
        return response;
    }
}
