/*
 * Returns the cost/income types of one Type as combo-box items. The search text and the currently
 * selected code from ComboItemParamDto go straight to the repository's GetItemsAsync. The result
 * set is wrapped unchanged in the response, with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Queries
{
    public class GetCostIncomeTypeItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CostIncomeTypeItemDto>>>
    {
        public CostIncomeCommandType Type { get; set; }
    }

    internal sealed class GetCostIncomeTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetCostIncomeTypeItemsQuery, BaseCommandResponse<ResultSet<CostIncomeTypeItemDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<ResultSet<CostIncomeTypeItemDto>>> Handle(GetCostIncomeTypeItemsQuery request, CancellationToken cancellationToken)
        {
            var response = await _unitOfWorkContext.GetUnitOfWork().
                           CostIncomeTypeRepository.GetItemsAsync(request.Type, request.Search,request.SelectedCode);

            return new BaseCommandResponse<ResultSet<CostIncomeTypeItemDto>>
            {
                Data = response
            };
        }
    }
}
