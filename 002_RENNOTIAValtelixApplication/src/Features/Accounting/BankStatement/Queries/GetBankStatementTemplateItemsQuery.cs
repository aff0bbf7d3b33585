using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Queries;

/// <summary>
/// Carries no parameters, so every request asks for the same template list.
/// </summary>
public class GetBankStatementTemplateItemsQuery : IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}
