/*
 * MediatR query keyed by a group code; its response wraps a long value.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

public class GetMaxDetailAccountIdQuery : IRequest<BaseCommandResponse<long>>
{
    public long GroupCode { get; set; }
}
