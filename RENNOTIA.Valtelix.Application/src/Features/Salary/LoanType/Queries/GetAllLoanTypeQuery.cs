/*
 * Lists loan types page by page. The query takes Filter, Sort and PageNo from FilterModel. The
 * handler forwards them to the loan type repository and returns its ResultSet of CodeNameModel
 * pairs in a response.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Queries
{
    public class GetAllLoanTypeQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        public GetAllLoanTypeQuery()
        {
        }
    }

    internal sealed class GetAllLoanTypeQueryHandler : IRequestHandler<GetAllLoanTypeQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllLoanTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetAllLoanTypeQuery request, CancellationToken cancellationToken)
        {
             
            // Loan types are exposed here only as code and name pairs, and the repository's
            // CodeNameModel results are returned as they come.
            var result = await _unitOfWorkContext.GetUnitOfWork().LoanTypeRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
            return new BaseCommandResponse<ResultSet<CodeNameModel>>() { Data = result };
        }
    }
}
