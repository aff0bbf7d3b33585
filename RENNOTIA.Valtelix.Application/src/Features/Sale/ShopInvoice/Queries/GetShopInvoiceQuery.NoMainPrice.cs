/*
 * Loads one shop invoice by serial and fiscal year, together with its settlement rows. A zero
 * fiscal year is first replaced with the logged-in user's current year. When the invoice exists,
 * its Date and each settlement's TrackingDate are converted into the local date fields before the
 * result is wrapped in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries
{
    public class GetShopInvoiceQuery : IRequest<BaseCommandResponse<ShopInvoiceDto>>
    {
        public Int64 Serial { get; set; }
        public Int16 FiscalYear { get; set; }
        
    }

    internal sealed class GetShopInvoiceQueryHandler : IRequestHandler<GetShopInvoiceQuery, BaseCommandResponse<ShopInvoiceDto>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;


        public GetShopInvoiceQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<ShopInvoiceDto>> Handle(GetShopInvoiceQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork        = _unitOfWorkContext.GetUnitOfWork();

            // Zero means the caller gave no year. The request object itself is changed, so both
            // repository calls below use the substituted year.
            if (request.FiscalYear == 0)
            {
                request.FiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort()!;
            }

            var result = await unitOfWork.BaseFactorRepository.GetShopInvoiceAsync(request.Serial, request.FiscalYear);
            if (result is not null)
            {
                result.DateLocal = result.Date.GetSystemDate();
                // Settlements are fetched only after the invoice is found, using the same serial
                // and year, so a missing invoice costs a single query.
                result.SettleItems = await unitOfWork.BaseFactorRepository.GetShopInvoiceSettlementAsync(request.Serial, request.FiscalYear);

                foreach (var item in result.SettleItems)
                { 
                    // A null TrackingDate leaves TrackingDateLocal null through the
                    // null-conditional call.
                    item.TrackingDateLocal = item.TrackingDate?.GetSystemDate();
                }
            }

            return new BaseCommandResponse<ShopInvoiceDto>
            {
                Data = result
            };
        }
    }
}
