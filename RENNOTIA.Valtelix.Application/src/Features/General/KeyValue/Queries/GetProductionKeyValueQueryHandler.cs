/*
 * Gathers production settings from the key-value store: six document-type codes, three for
 * forecasts and three for orders, plus one flag. Each entry is read as text through the context's
 * unit of work, one awaited call after another, then converted and placed in a
 * ProductionKeyValueDto.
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

    internal sealed partial class GetProductionKeyValueQueryHandler : IRequestHandler<GetProductionKeyValueQuery, BaseCommandResponse<ProductionKeyValueDto>>
    {

        public async Task<BaseCommandResponse<ProductionKeyValueDto>> Handle(GetProductionKeyValueQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            string forecastWasteDtl = await unitOfWork.KeyValueRepository.GetValueAsync("CodeSanadMoadelPishZaieat");
            string forecastSupplyDtl = await unitOfWork.KeyValueRepository.GetValueAsync("CodeSanadMoadelPishMasraf");
            string forecastProductionDtl = await unitOfWork.KeyValueRepository.GetValueAsync("CodeSanadMoadelPishTolid");
            string orderWasteDtl = await unitOfWork.KeyValueRepository.GetValueAsync("CodeSanadMoadelZaieat");
            string orderSupplyDtl = await unitOfWork.KeyValueRepository.GetValueAsync("CodeSanadMoadelMasraf");
            string orderProductionDtl = await unitOfWork.KeyValueRepository.GetValueAsync("CodeSanadMoadelTolid");

            // This entry is read alongside the codes but is a flag, not a document-type code, and
            // is converted differently below.
            string orderNoBase = await unitOfWork.KeyValueRepository.GetValueAsync("ProductionOrderNoBase");

            // Each code text is converted through ToLong with -1 as its argument; the resulting
            // long is range-checked when the DTO is built rather than used directly.
            long forecastWasteDocumentTypeCode = forecastWasteDtl.ToLong(-1);
            long forecastSupplyDocumentTypeCode = forecastSupplyDtl.ToLong(-1);
            long forecastProductionDocumentTypeCode = forecastProductionDtl.ToLong(-1);

            long orderWasteDocumentTypeCode = orderWasteDtl.ToLong(-1);
            long orderSupplyDocumentTypeCode = orderSupplyDtl.ToLong(-1);
            long orderProductionDocumentTypeCode = orderProductionDtl.ToLong(-1);

            // The order-number flag is converted through ToBool with false as its argument and
            // copied as is, with no range check like the codes get.
            bool isOrderNoBase = orderNoBase.ToBool(false);

            // Only codes greater than zero are kept; any value of 0 or below, which includes -1,
            // becomes null. For example, a stored "25" gives 25, while "0" gives null, so a
            // consumer of the DTO can tell a configured code from an unset one.
            ProductionKeyValueDto result = new ProductionKeyValueDto()
            {
                ForecastWasteDocumentTypeCode = forecastWasteDocumentTypeCode > 0 ? forecastWasteDocumentTypeCode : null,
                ForecastSupplyDocumentTypeCode = forecastSupplyDocumentTypeCode > 0 ? forecastSupplyDocumentTypeCode : null,
                ForecastProductionDocumentTypeCode = forecastProductionDocumentTypeCode > 0 ? forecastProductionDocumentTypeCode : null,
                OrderWasteDocumentTypeCode = orderWasteDocumentTypeCode > 0 ? orderWasteDocumentTypeCode : null,
                OrderSupplyDocumentTypeCode = orderSupplyDocumentTypeCode > 0 ? orderSupplyDocumentTypeCode : null,
                OrderProductionDocumentTypeCode = orderProductionDocumentTypeCode > 0 ? orderProductionDocumentTypeCode : null,

                ProductionOrderNoBase = isOrderNoBase
            };

            return new BaseCommandResponse<ProductionKeyValueDto>
            {
                Data = result
            };
        }
    }
}
