using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;
public class GetMaxDetailAccountIdQuery : IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Non-nullable, so an omitted GroupCode arrives as 0.
    /// </summary>
    public long GroupCode { get; set; }
}
