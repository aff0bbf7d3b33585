using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System.Linq;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Queries;

/// <summary>
/// Query for retrieving all loans from the Valtelix system.
/// Supports filtering, sorting, paging, and full-text search.
/// </summary>
public class GetAllLoanQuery
    : FilterModel
    , IRequest<BaseCommandResponse<ResultSet<LoanDto>>>
{
}
