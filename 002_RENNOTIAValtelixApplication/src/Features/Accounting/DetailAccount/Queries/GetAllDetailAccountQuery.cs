using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

/// <summary>
/// Lists detail accounts, optionally restricted to one group when GroupCode is set.
/// </summary>
public class GetAllDetailAccountQuery : IRequest<BaseCommandResponse<ResultSet<DetailAccountDto>>>
{
    public long? GroupCode { get; set; }
}
