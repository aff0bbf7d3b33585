/*
 * MediatR query with an optional name and an optional code; its response wraps a boolean flag.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

public class IsDuplicatedDetailAccountQuery:IRequest<BaseCommandResponse<bool>>
{
    public string? Name { get; set; }
    public long? Code { get; set; }
}
