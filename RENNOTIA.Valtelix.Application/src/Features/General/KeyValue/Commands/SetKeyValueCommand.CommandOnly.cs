/*
 * Request to set a single setting by key and value; DatabaseName and Section are nullable, so
 * callers may leave them out.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;

public class SetKeyValueCommand : IRequest<BaseCommandResponse<bool>>
{
    public string Key { get; set; }
    public string Value { get; set; }
    public string? DatabaseName { get; set; }
    public string? Section { get; set; }
}
