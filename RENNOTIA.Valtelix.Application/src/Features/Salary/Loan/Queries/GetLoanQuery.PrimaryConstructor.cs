/*
 * Fetches one loan's detail by its long Code from the loan repository and returns it as a
 * LoanDetailDto.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Queries;

public class GetLoanQuery : IRequest<BaseCommandResponse<LoanDetailDto>>
{
    public long Code { get; set; }
}

internal sealed class GetLoanQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetLoanQuery, BaseCommandResponse<LoanDetailDto>>
{
    public async Task<BaseCommandResponse<LoanDetailDto>> Handle(GetLoanQuery request, CancellationToken cancellationToken)
    {
        var result = await unitOfWorkContext.GetUnitOfWork().LoanRepository.GetAsync(request.Code);

        // Data is whatever GetAsync returns, so a Code with no matching loan yields the
        // repository's own answer for that case, with no separate check here.
        return new BaseCommandResponse<LoanDetailDto>
        {
            Data = result
        };
    }
}
