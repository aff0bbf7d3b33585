/*
 * Reads the highest loan type code currently stored. The query has no parameters, and the handler
 * returns the integer from the loan type repository's GetMaxCodeAsync in a response.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Queries
{
    public class GetLoanTypeMaxCodeQuery : IRequest<BaseCommandResponse<int>>
    {
        public GetLoanTypeMaxCodeQuery()
        {
        }
    }

    internal sealed class GetLoanTypeMaxCodeQueryHandler : IRequestHandler<GetLoanTypeMaxCodeQuery, BaseCommandResponse<int>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetLoanTypeMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<int>> Handle(GetLoanTypeMaxCodeQuery request, CancellationToken cancellationToken)
        {
             
            // The value is returned as is, with no increment. The repository decides what comes
            // back when no loan type exists.
            var result = await _unitOfWorkContext.GetUnitOfWork().LoanTypeRepository.GetMaxCodeAsync();
            return new BaseCommandResponse<int>() { Data = result };
        }
    }
}
