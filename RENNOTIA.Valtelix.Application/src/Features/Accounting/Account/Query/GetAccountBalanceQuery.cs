/*
 * MediatR request that carries an account parameter object and is answered with a decimal inside
 * the shared command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;

public class GetAccountBalanceQuery : IRequest<BaseCommandResponse<decimal>>
{
    public AccountParamDto Account { get; set; }
}
