/*
 * Reads one loan type by its integer Code from the repository and returns it as a code-and-name
 * model.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Queries;

public class GetLoanTypeQuery : IRequest<BaseCommandResponse<CodeNameModel>>
{
    public int Code { get; set; }
}

internal sealed class GetLoanTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetLoanTypeQuery, BaseCommandResponse<CodeNameModel>>
{
    public async Task<BaseCommandResponse<CodeNameModel>> Handle(GetLoanTypeQuery request, CancellationToken cancellationToken)
    {
        var result = await unitOfWorkContext.GetUnitOfWork().LoanTypeRepository.GetAsync(request.Code);

        // Data is whatever GetAsync returns, so a Code with no record gives back the repository's
        // answer for that case without a separate check.
        return new BaseCommandResponse<CodeNameModel>
        {
            Data = result
        };
    }
}
