/*
 * Turns sales installments into accounting document item parameters. Each installment gives one
 * DocumentItemParamDto, in input order, with only TrackingDate set from the installment's
 * DateLocal. An empty installment sequence gives an empty result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Factor;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.Factor
{
    public class FactorService(
        IMediator mediator,
        ITranslate translate,
        ITokenHelper tokenHelper) : IFactorService
    {
        public async Task<IEnumerable<DocumentItemParamDto>> CalculateInstallmentAccArticlesAsync(FactorHeaderDto header,
            IEnumerable<InstallmentParamDto> installments)
        {
            List<DocumentItemParamDto> result = [];
            // Enumerates installments once; header is not read here.
            foreach (var installment in installments)
            {
                result.Add(new DocumentItemParamDto()
                {
                    TrackingDate = installment.DateLocal
                });
            }
            return result;
        }
    }
}
