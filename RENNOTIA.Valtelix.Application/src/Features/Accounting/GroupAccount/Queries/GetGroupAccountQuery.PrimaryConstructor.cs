/*
 * Fetches one group account by its Code and returns the repository's GroupAccountDto inside a
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Queries;
public class GetGroupAccountQuery : IRequest<BaseCommandResponse<GroupAccountDto>>
{
    public long Code { get; set; }
}

internal sealed class GetGroupAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetGroupAccountQuery, BaseCommandResponse<GroupAccountDto>>
{
    public async Task<BaseCommandResponse<GroupAccountDto>> Handle(GetGroupAccountQuery request, CancellationToken cancellationToken)
    {
        // The result is not checked, so for an unknown code the response carries whatever GetAsync
        // returns.
        var queryData = await unitOfWorkContext.GetUnitOfWork().GroupAccountRepository.GetAsync(request.Code);
        return new BaseCommandResponse<GroupAccountDto>
        {
            Data = queryData
        };
    }
}
