/*
 * Loads one modifier by its short code. The handler reads it from the modifier repository of the
 * current unit of work and returns it as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Handlers.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries;

public class GetModifierQuery : IRequest<BaseCommandResponse<ModifierDto>>
{
    public short Code { get; set; }
}

internal sealed class GetModifierQueryHandler : IRequestHandler<GetModifierQuery, BaseCommandResponse<ModifierDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetModifierQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }


    public async Task<BaseCommandResponse<ModifierDto>> Handle(GetModifierQuery request,
        CancellationToken cancellationToken)
    {
        // Whatever the repository returns for an unknown code is passed on as Data, with no
        // failure message added here.
        var data =
            await _unitOfWorkContext.GetUnitOfWork().ModifierRepository.GetAsync(request.Code);

        return new BaseCommandResponse<ModifierDto>
        {
            Data = data
        };
    }
}
