/*
 * Parameterless MediatR request for the pager settings, answered with a PagerKeyValueDto in a
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public class GetPagerKeyValueQuery : IRequest<BaseCommandResponse<PagerKeyValueDto>>
    {
    }
}
