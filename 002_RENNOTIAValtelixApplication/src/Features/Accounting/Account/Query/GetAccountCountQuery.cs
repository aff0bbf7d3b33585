using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;

/// <summary>
/// Takes no parameters. The response carries an AccountCountDto.
/// </summary>
public class GetAccountCountQuery : IRequest<BaseCommandResponse<AccountCountDto>>
{
}
