/*
 * Reads the highest group account code from the repository and returns it unchanged. The request
 * carries no parameters.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Queries;
public class GetGroupAccountMaxCodeQuery : IRequest<BaseCommandResponse<long>>;

internal sealed class GetGroupAccountMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetGroupAccountMaxCodeQuery, BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(GetGroupAccountMaxCodeQuery request, CancellationToken cancellationToken)
    {
        // Whatever the repository returns for an empty table is passed through as-is.
        var queryData = await unitOfWorkContext.GetUnitOfWork().GroupAccountRepository.GetMaxCodeAsync();

        return new BaseCommandResponse<long>
        {
            Data = queryData
        };
    }
}
