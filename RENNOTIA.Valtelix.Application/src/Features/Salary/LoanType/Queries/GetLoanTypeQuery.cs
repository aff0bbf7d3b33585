/*
 * Fetches a single loan type by its integer Code as a CodeNameModel from the loan type repository
 * of the current unit of work.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Queries
{
    public class GetLoanTypeQuery : IRequest<BaseCommandResponse<CodeNameModel>>
    {
        public int Code { get; set; }
    }

    internal sealed class GetLoanTypeQueryHandler : IRequestHandler<GetLoanTypeQuery, BaseCommandResponse<CodeNameModel>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetLoanTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<CodeNameModel>> Handle(GetLoanTypeQuery request, CancellationToken cancellationToken)
        {
             
            // UpdateLoanTypeValidator uses this same repository call and treats a null result as
            // an unknown code. Here the result is returned without that check.
            var result = await _unitOfWorkContext.GetUnitOfWork().LoanTypeRepository.GetAsync(request.Code);
            return new BaseCommandResponse<CodeNameModel>() { Data = result };
        }
    }
}
