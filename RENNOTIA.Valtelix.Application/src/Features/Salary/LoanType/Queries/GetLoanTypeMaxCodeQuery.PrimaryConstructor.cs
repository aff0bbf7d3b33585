/*
 * Returns the highest loan type Code the repository reports, as an int; the query carries no
 * filter or parameters.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Queries;

public class GetLoanTypeMaxCodeQuery : IRequest<BaseCommandResponse<int>>;

internal sealed class GetLoanTypeMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetLoanTypeMaxCodeQuery, BaseCommandResponse<int>>
{
    public async Task<BaseCommandResponse<int>> Handle(GetLoanTypeMaxCodeQuery request, CancellationToken cancellationToken)
    {
        var result = await unitOfWorkContext.GetUnitOfWork().LoanTypeRepository.GetMaxCodeAsync();

        // The value is returned unchanged: a repository result of 7 comes back as 7, with no
        // increment applied here.
        return new BaseCommandResponse<int>
        {
            Data = result
        };
    }
}
