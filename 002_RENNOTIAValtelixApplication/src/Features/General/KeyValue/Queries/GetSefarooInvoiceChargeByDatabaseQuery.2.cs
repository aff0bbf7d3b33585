using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public class GetSefarooInvoiceChargeByDatabaseQuery : IRequest<BaseCommandResponse<List<InvoiceChargeSettingDto>>>
    {
        public string Key { get; set; }

        public string DatabaseName { get; set; }
    }

    internal sealed class GetSefarooInvoiceChargeByDatabaseQueryHandler : IRequestHandler<GetSefarooInvoiceChargeByDatabaseQuery, BaseCommandResponse<List<InvoiceChargeSettingDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetSefarooInvoiceChargeByDatabaseQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<List<InvoiceChargeSettingDto>>> Handle(GetSefarooInvoiceChargeByDatabaseQuery request, CancellationToken cancellationToken)
        {
            var _unitOfWork = string.IsNullOrEmpty(request.DatabaseName) ? _unitOfWorkContext.GetUnitOfWork() : _unitOfWorkContext.Create(request.DatabaseName, isMaster: true);

            var result = new List<InvoiceChargeSettingDto>();

            // اگر کلید خالی است، تمام تنظیمات بخش را دریافت کن
            if (string.IsNullOrEmpty(request.Key))
            {
                var allConfigs = await _unitOfWork.KeyValueRepository.GetBySectionAsync("SefarooService", null);
                foreach (var cfg in allConfigs)
                {
                    result.Add(JsonSerializer.Deserialize<InvoiceChargeSettingDto>(cfg.Value)!);
                }
            }
            else
            {
                // در غیر این صورت، تنظیمات بخش با کلید مورد نظر را دریافت کن
                var items = await _unitOfWork.KeyValueRepository.GetBySectionAsync("SefarooService", request.Key);
                foreach (var item in items)
                {
                    result.Add(JsonSerializer.Deserialize<InvoiceChargeSettingDto>(item.Value)!);
                }
            }

            return BaseCommandResponse<List<InvoiceChargeSettingDto>>
                .Success(result,
                         "عملیات با موفقیت انجام شد",
                         "");
        }
    }
}
