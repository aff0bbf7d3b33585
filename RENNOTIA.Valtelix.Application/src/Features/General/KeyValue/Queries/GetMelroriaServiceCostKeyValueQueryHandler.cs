/*
 * Answers the service cost query by reading four stored settings through one unit of work and
 * packing them into a single DTO. An empty product code or amount becomes null, while a non-empty
 * one is parsed with -1 handed to ToLong or ToDecimal as the default.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{

    internal sealed partial class GetMelroriaServiceCostKeyValueQueryHandler : IRequestHandler<GetMelroriaServiceCostKeyValueQuery, BaseCommandResponse<MelroriaServiceCostKeyValueDto>>
    {
        private readonly IUnitOfWorkContext _uowContext;
        public GetMelroriaServiceCostKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _uowContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<MelroriaServiceCostKeyValueDto>> Handle(GetMelroriaServiceCostKeyValueQuery request, CancellationToken cancellationToken)
        {
            // All four reads share this one unit of work and run one after another.
            IUnitOfWork unitOfWork = _uowContext.GetUnitOfWork();

            string productCode = await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostProductCode");
            string amount = await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostAmount");
            string isPercent = await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostIsPercent");
            string saleModelCodes = await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostSaleModelCodes");

            // IsPercent goes through ToInt and then ToBool, so an empty value gives false without
            // parsing. SaleModelCodes is returned exactly as stored.
            return new BaseCommandResponse<MelroriaServiceCostKeyValueDto>
            {
                Data = new MelroriaServiceCostKeyValueDto()
                {
                    ProductCode = productCode.IsEmpty() ? null : productCode.ToLong(-1),
                    Amount = amount.IsEmpty() ? null : amount.ToDecimal(-1),
                    IsPercent = !isPercent.IsEmpty() && isPercent.ToInt(-1).ToBool(false),
                    SaleModelCodes = saleModelCodes,
                }
            };
        }
    }
}
