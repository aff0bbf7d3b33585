/*
 * Lists group accounts. The handler passes the Filter, Sort and PageNo inherited from FilterModel
 * unchanged to the repository and wraps its ResultSet in a response without a message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Queries;
public class GetAllGroupAccountQuery : FilterModel,
    IRequest<BaseCommandResponse<ResultSet<GroupAccountDto>>>;

internal sealed class GetAllGroupAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetAllGroupAccountQuery, BaseCommandResponse<ResultSet<GroupAccountDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<GroupAccountDto>>> Handle(GetAllGroupAccountQuery request, CancellationToken cancellationToken)
    {
        // The unit of work is fetched inline, because this single repository call is the only use
        // of it.
        var queryData = await unitOfWorkContext.GetUnitOfWork().GroupAccountRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<GroupAccountDto>>
        {
            Data = queryData
        };
    }
}
