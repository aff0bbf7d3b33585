using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;

/// <summary>
/// Makes the modifier's product links match the given list, adding codes that are new and removing
/// links whose code is no longer listed.
/// </summary>
public class AssignProductToModifierCommand : IRequest<BaseCommandResponse<bool>>
{
    public short ModifierCode { get; set; }

    public IEnumerable<long> ProductCodes { get; set; }
}
