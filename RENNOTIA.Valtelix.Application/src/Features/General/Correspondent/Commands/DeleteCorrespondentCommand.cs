/*
 * Request to delete the correspondent with the given Code, carrying the same CacheInvalidate key
 * as the create commands.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands
{
    [CacheInvalidate("Audiencelated")]
    public class DeleteCorrespondentCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }
}
