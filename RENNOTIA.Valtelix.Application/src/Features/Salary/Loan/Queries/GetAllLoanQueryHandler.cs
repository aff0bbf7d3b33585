/*
 * Handles GetAllLoanQuery by passing its filter, sort and page number to the loan repository and
 * returning the resulting page of LoanDto records.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Queries;

internal sealed class GetAllLoanQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllLoanQuery, BaseCommandResponse<ResultSet<LoanDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<LoanDto>>> Handle(GetAllLoanQuery request, CancellationToken cancellationToken)
    {
        var result = await unitOfWorkContext.GetUnitOfWork().LoanRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        // Only Data is set; no message accompanies list reads.
        return new BaseCommandResponse<ResultSet<LoanDto>>
        {
            Data = result
        };
    }
}
