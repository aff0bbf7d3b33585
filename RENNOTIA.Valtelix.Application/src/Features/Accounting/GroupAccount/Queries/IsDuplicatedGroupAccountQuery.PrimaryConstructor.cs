/*
 * Asks the repository's IsDuplicatedAsync about the given Name and optional Code and returns its
 * boolean result unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Queries;
public class IsDuplicatedGroupAccountQuery : IRequest<BaseCommandResponse<bool>>
{
    public string? Name { get; set; }
    /// <summary>
    /// Both properties are nullable and reach the repository unchecked, so the handler sets no rule
    /// on which of them must be supplied.
    /// </summary>
    public long? Code { get; set; }
}

internal sealed class IsDuplicatedGroupAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<IsDuplicatedGroupAccountQuery, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(IsDuplicatedGroupAccountQuery request, CancellationToken cancellationToken)
    {
        var queryData = await unitOfWorkContext.GetUnitOfWork().GroupAccountRepository.IsDuplicatedAsync(request.Name, request.Code);
        return new BaseCommandResponse<bool>
        {
            Data = queryData
        };
    }
}
