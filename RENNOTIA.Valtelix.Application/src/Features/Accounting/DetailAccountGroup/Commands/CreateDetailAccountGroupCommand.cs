/*
 * MediatR request carrying an Id, a name, a Latin name and a level for a new detail account group,
 * answered with a group DTO inside a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands;

public class CreateDetailAccountGroupCommand : IRequest<BaseCommandResponse<DetailAccountGroupDto>>
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string LatinName { get; set; }

    public DetailAccountLevel Level { get; set; }
}
