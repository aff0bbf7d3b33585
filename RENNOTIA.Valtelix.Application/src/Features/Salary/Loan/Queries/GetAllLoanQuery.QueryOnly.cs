/*
 * Request for a filtered, sorted and paged list of loans, answered with a ResultSet of LoanDto
 * inside BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Queries
{
    public class GetAllLoanQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<LoanDto>>>
    {
    }
}
