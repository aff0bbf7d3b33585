/*
 * Fetches one cost/income type by Code and Type and returns it as CostIncomeTypeDto in the
 * response Data. The handler passes both values straight to GetAsync and adds no message or
 * not-found handling. Whatever the repository returns for an unknown pair reaches the caller as it
 * is.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Queries
{
    public class GetCostIncomeTypeQuery : IRequest<BaseCommandResponse<CostIncomeTypeDto>>
    {
        public long Code { get; set; }
        /// <summary>
        /// Must match the stored kind; the same Code under another Type is a separate lookup.
        /// </summary>
        public CostIncomeCommandType Type { get; set; }
    }

    internal sealed class GetCostIncomeTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetCostIncomeTypeQuery, BaseCommandResponse<CostIncomeTypeDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<CostIncomeTypeDto>> Handle(GetCostIncomeTypeQuery request, CancellationToken cancellationToken)
        {
            var response = await _unitOfWorkContext.GetUnitOfWork().
                           CostIncomeTypeRepository.GetAsync(request.Code,request.Type);

            return new BaseCommandResponse<CostIncomeTypeDto>
            {
                Data = response
            };
        }
    }
}
