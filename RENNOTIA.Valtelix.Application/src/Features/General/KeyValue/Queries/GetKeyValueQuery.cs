/*
 * Request for one stored value by Key, narrowed by Description and DatabaseName, answered with the
 * raw string.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries

{
    public sealed class GetKeyValueQuery : IRequest<BaseCommandResponse<string>>
    {
        public string Key { get; set; }

        public string Description { get; set; }

        public string DatabaseName { get; set; }
    }
}
