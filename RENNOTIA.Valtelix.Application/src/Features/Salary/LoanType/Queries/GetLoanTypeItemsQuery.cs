/*
 * Supplies loan type items for a pick list. The query gets Search and SelectedCode from
 * ComboItemParamDto. The handler hands both to the loan type repository's GetItemsAsync and
 * returns the resulting code and name pairs.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Queries
{
    public class GetLoanTypeItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        public GetLoanTypeItemsQuery()
        {
        }
    }

    internal sealed class GetLoanTypeItemsQueryHandler : IRequestHandler<GetLoanTypeItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetLoanTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetLoanTypeItemsQuery request, CancellationToken cancellationToken)
        {
             
            // Both values reach the repository exactly as received. Neither is checked or
            // defaulted here, so empty search text or an unset selected code goes through
            // unchanged.
            var result = await _unitOfWorkContext.GetUnitOfWork().LoanTypeRepository.GetItemsAsync(request.Search,request.SelectedCode);
            return new BaseCommandResponse<ResultSet<CodeNameModel>>() { Data = result };
        }
    }
}
