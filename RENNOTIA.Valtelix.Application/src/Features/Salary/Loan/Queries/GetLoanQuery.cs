/*
 * Fetches one loan in detail form by its long Code. It asks the loan repository of the current
 * unit of work for a LoanDetailDto and wraps it in a response.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Queries
{
    public class GetLoanQuery : IRequest<BaseCommandResponse<LoanDetailDto>>
    {
        public long Code { get; set; }
    }

    internal sealed class GetLoanQueryHandler : IRequestHandler<GetLoanQuery, BaseCommandResponse<LoanDetailDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetLoanQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<LoanDetailDto>> Handle(GetLoanQuery request, CancellationToken cancellationToken)
        {
             
            // The result is passed through unchecked. If the repository finds nothing, the
            // response carries whatever it returned, and no message is set here.
            var result = await _unitOfWorkContext.GetUnitOfWork().LoanRepository.GetAsync(request.Code);
            return new BaseCommandResponse<LoanDetailDto>() { Data = result };
        }
    }
}
