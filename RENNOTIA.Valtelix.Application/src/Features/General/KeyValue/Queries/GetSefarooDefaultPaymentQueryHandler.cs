/*
 * Loads the default payment entries for one sale model: it reads every key-value entry in the
 * DefaultPayment section under that model's key, deserializes each value from JSON, and returns
 * the list with a fixed success message.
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
    internal sealed class GetSefarooDefaultPaymentQueryHandler : IRequestHandler<GetSefarooDefaultPaymentQuery, BaseCommandResponse<List<SaleModelDefaultPaymentDto>>>
    {
        private readonly IUnitOfWorkContext _uowContext;
        public GetSefarooDefaultPaymentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _uowContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<List<SaleModelDefaultPaymentDto>>> Handle(GetSefarooDefaultPaymentQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = _uowContext.GetUnitOfWork();

            List<SaleModelDefaultPaymentDto> result = new List<SaleModelDefaultPaymentDto>();

            // The key is built by appending the code to a fixed prefix, so SaleModelCode 12 reads
            // key "SefarooDefaultPaymentSl_12".
            var keyValues = await unitOfWork.KeyValueRepository.GetBySectionAsync("DefaultPayment", "SefarooDefaultPaymentSl_" + request.SaleModelCode);
            foreach (var itm in keyValues)
            {
                // An entry whose value fails to deserialize is dropped silently, so the list can
                // hold fewer items than were stored, or none at all.
                try
                {
                    result.Add(JsonSerializer.Deserialize<SaleModelDefaultPaymentDto>(itm.Value));
                }
                catch
                {

                }
            }

            return BaseCommandResponse<List<SaleModelDefaultPaymentDto>>.Success(result, "عملیات با موفقیت انجام شد", "");
        }
    }
}
