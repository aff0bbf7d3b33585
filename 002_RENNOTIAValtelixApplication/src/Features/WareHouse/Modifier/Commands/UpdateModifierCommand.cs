using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.ModifierAggregate;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;

/// <summary>
/// Takes the same fields as creation from ModifierParamDto, plus the code of the modifier being
/// changed.
/// </summary>
public class UpdateModifierCommand : ModifierParamDto, IRequest<BaseCommandResponse<bool>>
{
    public required short Code { set; get; }
}
