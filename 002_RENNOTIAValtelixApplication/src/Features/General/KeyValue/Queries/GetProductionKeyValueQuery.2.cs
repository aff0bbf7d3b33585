using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public class GetProductionKeyValueQuery : IRequest<BaseCommandResponse<ProductionKeyValueDto>>
    {
    }

    internal sealed class GetProductionKeyValueQueryHandler : IRequestHandler<GetProductionKeyValueQuery, BaseCommandResponse<ProductionKeyValueDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetProductionKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ProductionKeyValueDto>> Handle(GetProductionKeyValueQuery request, CancellationToken cancellationToken)
        {
            var _unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var forecastWasteDocumentTypeCodeValue = await _unitOfWork.KeyValueRepository.GetValueAsync("CodeSanadMoadelPishZaieat", "Public", "");
            var forecastWasteDocumentTypeCode = forecastWasteDocumentTypeCodeValue.ToLong();

            var forecastSupplyDocumentTypeCodeValue = await _unitOfWork.KeyValueRepository.GetValueAsync("CodeSanadMoadelPishMasraf", "Public", "");
            var forecastSupplyDocumentTypeCode = forecastSupplyDocumentTypeCodeValue.ToLong();

            var forecastProductionDocumentTypeCodeValue = await _unitOfWork.KeyValueRepository.GetValueAsync("CodeSanadMoadelPishTolid", "Public", "");
            var forecastProductionDocumentTypeCode = forecastProductionDocumentTypeCodeValue.ToLong();

            var orderWasteDocumentTypeCodeValue = await _unitOfWork.KeyValueRepository.GetValueAsync("CodeSanadMoadelZaieat", "Public", "");
            var orderWasteDocumentTypeCode = orderWasteDocumentTypeCodeValue.ToLong();

            var orderSupplyDocumentTypeCodeValue = await _unitOfWork.KeyValueRepository.GetValueAsync("CodeSanadMoadelMasraf", "Public", "");
            var orderSupplyDocumentTypeCode = orderSupplyDocumentTypeCodeValue.ToLong();

            var orderProductionDocumentTypeCodeValue = await _unitOfWork.KeyValueRepository.GetValueAsync("CodeSanadMoadelTolid", "Public", "");
            var orderProductionDocumentTypeCode = orderProductionDocumentTypeCodeValue.ToLong();

            var productionOrderNoBaseValue = await _unitOfWork.KeyValueRepository.GetValueAsync("ProductionOrderNoBase", "Public", "");
            var productionOrderNoBase = productionOrderNoBaseValue.ToBool();

            return new BaseCommandResponse<ProductionKeyValueDto>()
            {
                Data = new ProductionKeyValueDto()
                {
                    ForecastWasteDocumentTypeCode = forecastWasteDocumentTypeCode > 0 ? forecastWasteDocumentTypeCode : null,
                    ForecastSupplyDocumentTypeCode = forecastSupplyDocumentTypeCode > 0 ? forecastSupplyDocumentTypeCode : null,
                    ForecastProductionDocumentTypeCode = forecastProductionDocumentTypeCode > 0 ? forecastProductionDocumentTypeCode : null,
                    OrderWasteDocumentTypeCode = orderWasteDocumentTypeCode > 0 ? orderWasteDocumentTypeCode : null,
                    OrderSupplyDocumentTypeCode = orderSupplyDocumentTypeCode > 0 ? orderSupplyDocumentTypeCode : null,
                    OrderProductionDocumentTypeCode = orderProductionDocumentTypeCode > 0 ? orderProductionDocumentTypeCode : null,
                    ProductionOrderNoBase = productionOrderNoBase,
                }
            };
        }
    }
}
