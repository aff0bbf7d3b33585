/*
 * Looks up information for an economic code through the direct tax service, authenticating with a
 * memory id and private key. The handler validates the query itself before calling the service.
 * When validation fails, it returns an error response and never reaches the service.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Responses;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.TaxPayers.Queries
{
    public sealed class TaxPayersGetEconomicCodeInfoQuery : IRequest<BaseCommandResponse<EconomicCodeInfoResultDto>>
    {
        public string EconomicCode { get; set; }
        public string MemoryId { get; set; }
        public string PrivateKey { get; set; }
    }
    public sealed class TaxPayersGetEconomicCodeInfoQueryHandler :
        IRequestHandler<TaxPayersGetEconomicCodeInfoQuery, BaseCommandResponse<EconomicCodeInfoResultDto>>
    {
        private readonly ITaxDirectService _taxDirectService;
        private readonly ITranslate _translate;

        public TaxPayersGetEconomicCodeInfoQueryHandler(ITaxDirectService taxDirectService,
            ITranslate translate)
        {
            _taxDirectService = taxDirectService;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<EconomicCodeInfoResultDto>> Handle(TaxPayersGetEconomicCodeInfoQuery request,
            CancellationToken cancellationToken)
        {
            var result = new BaseCommandResponse<EconomicCodeInfoResultDto>();

            // The validator is built here with the translator instead of being injected.
            var validator = new TaxPayersGetEconomicCodeInfoQueryValidator(_translate);
            var validationResult = await validator.ValidateAsync(request, cancellationToken);

            if (!validationResult.IsValid)
            {
                // On invalid input, Error is set and Message holds every failure message joined
                // with line breaks, so two failures A and B give "A\nB". The handler does not set
                // Data on this path.
                result.Error = true;
                result.Message = validationResult.Errors.Select(x => x.ErrorMessage).Join("\n");
                return result;
            }

            // The service's response replaces the local one entirely, so its Error, Message and
            // Data are what the caller gets.
            result = await _taxDirectService.GetEconomicCodeInformationAsync(request.EconomicCode, request.MemoryId, request.PrivateKey);
            return result;
        }

    }
}
