/*
 * Reads invoice-charge settings from the SefarooService section of the current database, all
 * entries when Key is null or empty and only that key's entries otherwise. Each stored value is
 * deserialized from JSON into an InvoiceChargeSettingDto, and the list goes back with a fixed
 * success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    internal sealed partial class GetSefarooInvoiceChargeQueryHandler : IRequestHandler<GetSefarooInvoiceChargeQuery, BaseCommandResponse<List<InvoiceChargeSettingDto>>>
    {

        public async Task<BaseCommandResponse<List<InvoiceChargeSettingDto>>> Handle(GetSefarooInvoiceChargeQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            List<InvoiceChargeSettingDto> result = new List<InvoiceChargeSettingDto>();
            if (string.IsNullOrEmpty(request.Key))
            {
                var keyValues = await unitOfWork.KeyValueRepository.GetBySectionAsync("SefarooService");
                foreach (var si in keyValues)
                {
                    // A value that fails to deserialize is skipped without trace, so a single bad
                    // entry shortens the list instead of failing the request.
                    try
                    {
                        result.Add(JsonSerializer.Deserialize<InvoiceChargeSettingDto>(si.Value));
                    }
                    catch
                    {

                    }
                }
            }
            else
            {
                // Same section, filtered to the requested key; entries that fail to deserialize
                // are skipped the same way.
                var keyValues = await unitOfWork.KeyValueRepository.GetBySectionAsync("SefarooService", request.Key);
                foreach (var si in keyValues)
                {
                    try
                    {
                        result.Add(JsonSerializer.Deserialize<InvoiceChargeSettingDto>(si.Value));
                    }
                    catch
                    {

                    }
                }
            }

            return BaseCommandResponse<List<InvoiceChargeSettingDto>>.Success(result, "عملیات با موفقیت انجام شد", "");
        }
    }
}
