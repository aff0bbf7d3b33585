/*
 * Routes an inquiry about earlier sent reference numbers to one of two tax services, chosen by
 * SendType. Direct uses the direct service with the memory id, private key and API address. Taxa
 * uses the Taxa service, which also receives the user name and password. The chosen service's
 * response is returned unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Sale.TaxPayers.Commands
{
    public class InquiryTaxPayersCommand : IRequest<BaseCommandResponse<List<InquiryResultDto>>>
    {
        public List<string> ReferenceNumbers { get; set; }
        public string MemoryId { get; set; }
        public string PrivateKey { get; set; }
        public string TaxApi { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// The send type is read from JSON by enum member name, so clients send the name and not
        /// its number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public TaxSendType SendType { get; set; }
    }
    public sealed class InquiryTaxPayersCommandHandler :
        IRequestHandler<InquiryTaxPayersCommand, BaseCommandResponse<List<InquiryResultDto>>>
    {
        private readonly ITaxDirectService _taxService;
        private readonly ITaxTaxaService _taxTaxaService;

        public InquiryTaxPayersCommandHandler(ITaxDirectService taxService,
            ITaxTaxaService taxTaxaService)
        {
            _taxService = taxService;
            _taxTaxaService = taxTaxaService;
        }

        public async Task<BaseCommandResponse<List<InquiryResultDto>>> Handle(InquiryTaxPayersCommand request,
            CancellationToken cancellationToken)
        {
            // The caller gets this empty response for any SendType other than Direct or Taxa, and
            // neither service is called in that case.
            var result = new BaseCommandResponse<List<InquiryResultDto>>();

            if (request.SendType == TaxSendType.Direct)
                result = await _taxService.InquiryAsync(request.ReferenceNumbers, request.MemoryId, request.PrivateKey, request.TaxApi);

            else if (request.SendType == TaxSendType.Taxa)
                result = await _taxTaxaService.InquiryAsync(request.ReferenceNumbers, request.MemoryId,
                                    request.PrivateKey, request.TaxApi, request.UserName, request.Password);

            return result;
        }
    }
}
