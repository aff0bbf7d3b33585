/*
 * Pages through the cost/income types of one Type. It takes the filter, sort and page number from
 * FilterModel and passes them untouched to the repository's GetAllAsync. The returned result set
 * becomes the response Data, with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Queries
{
    public class GetCostIncomeTypeListQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CostIncomeTypeDto>>>
    {
        /// <summary>
        /// Scopes the listing to one kind; left unset, it is the enum's zero value.
        /// </summary>
        public CostIncomeCommandType Type { get; set; }
    }

    internal sealed class GetCostIncomeTypeListQueryHandler(IUnitOfWorkContext unitOfWorkContext) 
        : IRequestHandler<GetCostIncomeTypeListQuery, BaseCommandResponse<ResultSet<CostIncomeTypeDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<ResultSet<CostIncomeTypeDto>>> Handle(GetCostIncomeTypeListQuery request, CancellationToken cancellationToken)
        {
            var response = await _unitOfWorkContext.GetUnitOfWork().
                           CostIncomeTypeRepository.GetAllAsync(request.Type, request.Filter,request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<CostIncomeTypeDto>>
            {
                Data = response
            };
        }
    }
}
