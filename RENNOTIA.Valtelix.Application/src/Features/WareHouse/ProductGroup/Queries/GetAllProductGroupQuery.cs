/*
 * Lists product groups. The query extends FilterComboModel with an optional HasSubGroup flag. The
 * handler passes the whole query object to GetAllAsync, so the repository sees both the inherited
 * filter fields and the flag. The result is returned as Data, with no message and no further
 * filtering in the handler.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductLabelPrintTemplate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;

public class GetAllProductGroupQuery: FilterComboModel, IRequest<BaseCommandResponse<IEnumerable<ProductGroupDto>>>
{
    public bool? HasSubGroup { get; set; }
}

internal sealed class GetAllProductGroupQueryHandler : IRequestHandler<GetAllProductGroupQuery, BaseCommandResponse<IEnumerable<ProductGroupDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllProductGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<ProductGroupDto>>> Handle(GetAllProductGroupQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // HasSubGroup is nullable, so a request may leave it unset; how a null value is treated is
        // decided inside GetAllAsync.
        var productGroups = await  unitOfWork.ProductGroupRepository.GetAllAsync(request);

        return new BaseCommandResponse<IEnumerable<ProductGroupDto>>()
        {
            Data = productGroups
        };
    }
}
