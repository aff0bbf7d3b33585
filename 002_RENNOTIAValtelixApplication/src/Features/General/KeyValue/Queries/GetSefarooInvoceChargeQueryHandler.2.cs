using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    /// <summary>
    /// Handles GetSefarooInvoiceChargeQuery by reading every entry of the "SefarooService" section
    /// and turning each stored JSON value into one InvoiceChargeSettingDto.
    /// </summary>
    internal sealed class GetSefarooInvoceChargeQueryHandler : IRequestHandler<GetSefarooInvoiceChargeQuery, BaseCommandResponse<List<InvoiceChargeSettingDto>>>
    {
        IUnitOfWorkContext _unitOfWorkContext { get; }
        public GetSefarooInvoceChargeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<List<InvoiceChargeSettingDto>>> Handle(GetSefarooInvoiceChargeQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var result = new List<InvoiceChargeSettingDto>();
            // A null or empty Key reads the whole section. Any other Key narrows the read to
            // entries under that key.
            if (string.IsNullOrEmpty(request.Key))
            {
                var res = await unitOfWork.KeyValueRepository.GetBySectionAsync("SefarooService");
                foreach (var item in res)
                {
                    // Each stored value has to be JSON in the InvoiceChargeSettingDto shape. A
                    // value that won't parse makes the deserializer throw, and the whole query
                    // fails.
                    result.Add(JsonSerializer.Deserialize<InvoiceChargeSettingDto>(item.Value));
                }
            }
            else
            {
                var res = await unitOfWork.KeyValueRepository.GetBySectionAsync("SefarooService", request.Key);
                foreach (var item in res)
                {
                    result.Add(JsonSerializer.Deserialize<InvoiceChargeSettingDto>(item.Value));
                }
            }
            
            // An empty section still counts as success and returns an empty list.
            return BaseCommandResponse<List<InvoiceChargeSettingDto>>.Success(result);
        }
    }
}
