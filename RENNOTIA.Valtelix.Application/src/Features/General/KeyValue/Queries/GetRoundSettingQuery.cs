/*
 * Parameterless MediatR request for the rounding settings, answered with a RoundSettingDto in a
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public sealed class GetRoundSettingQuery : IRequest<BaseCommandResponse<RoundSettingDto>>
    {
    }
}
