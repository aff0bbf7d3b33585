/*
 * Serves the paged, filtered and sorted loan list. The query gets Filter, Sort and PageNo from
 * FilterModel. The handler passes them unchanged to the loan repository of the current unit of
 * work and wraps the resulting ResultSet of LoanDto in a response.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Queries
{
    public class GetAllLoanQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<LoanDto>>>
    {
        public GetAllLoanQuery()
        {
        }
    }

    internal sealed class GetAllLoanQueryHandler : IRequestHandler<GetAllLoanQuery, BaseCommandResponse<ResultSet<LoanDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllLoanQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<LoanDto>>> Handle(GetAllLoanQuery request, CancellationToken cancellationToken)
        {
             
            // The repository returns LoanDto rows directly, so the handler does no mapping or
            // filtering of its own.
            var result = await _unitOfWorkContext.GetUnitOfWork().LoanRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
            return new BaseCommandResponse<ResultSet<LoanDto>>() { Data = result };
        }
    }
}
