/*
 * Carries the fields of ModifierParamDto as a MediatR request answered with a short result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;

public class CreateModifierCommand : ModifierParamDto, IRequest<BaseCommandResponse<short>>
{
}
