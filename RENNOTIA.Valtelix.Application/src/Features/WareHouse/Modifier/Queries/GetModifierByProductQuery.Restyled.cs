/*
 * Lists the modifiers attached to one product in the current tenant's data. The handler takes the
 * product code from the query and reads from the modifier repository of the unit of work given by
 * the context.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Handlers.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries;

public class GetModifierByProductQuery : IRequest<BaseCommandResponse<IEnumerable<ModifierDto>>>
{
    public long ProductCode { get; set; }
}

internal sealed class
    GetModifierByProductQueryHandler : IRequestHandler<GetModifierByProductQuery,
        BaseCommandResponse<IEnumerable<ModifierDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetModifierByProductQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }


    public async Task<BaseCommandResponse<IEnumerable<ModifierDto>>> Handle(GetModifierByProductQuery request,
        CancellationToken cancellationToken)
    {
        // This uses GetUnitOfWork for the current context, while the digital-menu query reaches
        // the same repository method through a database chosen by short URL.
        var data = await _unitOfWorkContext.GetUnitOfWork().ModifierRepository.GetByProductAsync(
            request.ProductCode);

        return new BaseCommandResponse<IEnumerable<ModifierDto>>
        {
            Data = data
        };
    }
}
