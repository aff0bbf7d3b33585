/*
 * Reads invoice-charge settings from the SefarooService section, either all of them or only those
 * under one key, deserializing each stored JSON value into an InvoiceChargeSettingDto. It can read
 * from a named database instead of the current one.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{

    internal sealed partial class GetSefarooInvoiceChargeByDatabaseQueryHandler : IRequestHandler<GetSefarooInvoiceChargeByDatabaseQuery, BaseCommandResponse<List<InvoiceChargeSettingDto>>>
    {

        public async Task<BaseCommandResponse<List<InvoiceChargeSettingDto>>> Handle(GetSefarooInvoiceChargeByDatabaseQuery request, CancellationToken cancellationToken)
        {
            // A null or empty DatabaseName uses the context's current unit of work; otherwise
            // Create opens one for the named database.
            IUnitOfWork unitOfWork = string.IsNullOrEmpty(request.DatabaseName) ? _unitOfWorkContext.GetUnitOfWork() : _unitOfWorkContext.Create(request.DatabaseName, true);
            List<InvoiceChargeSettingDto> result = new List<InvoiceChargeSettingDto>();
            if (string.IsNullOrEmpty(request.Key))
            {
                var keyValues = await unitOfWork.KeyValueRepository.GetBySectionAsync("SefarooService");
                foreach (var si in keyValues)
                {
                    // A value that fails to deserialize throws out of Handle, so the request fails
                    // instead of returning a partial list.
                    result.Add(JsonSerializer.Deserialize<InvoiceChargeSettingDto>(si.Value));
                }
            }
            else
            {
                var keyValues = await unitOfWork.KeyValueRepository.GetBySectionAsync("SefarooService", request.Key);
                foreach (var si in keyValues)
                {
                    result.Add(JsonSerializer.Deserialize<InvoiceChargeSettingDto>(si.Value));
                }
            }

            return BaseCommandResponse<List<InvoiceChargeSettingDto>>.Success(result, "عملیات با موفقیت انجام شد","");
        }
    }
}
