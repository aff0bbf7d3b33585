/*
 * Fetches one reserved shop invoice by serial and sale system code. When one is found, its
 * DateLocal is filled from Date through GetSystemDate before it is returned in a
 * BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Responses;
using System;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries
{
    public class GetReserveShopInvoceQuery : IRequest<BaseCommandResponse<ShopInvoiceMelroriaDto>>
    {
        public long Serial { get; set; }
        public short FiscalYear { get; set; }
        public short? SaleSystemCode { get; set; }
    }

    internal sealed class GetReserveShopInvoceQueryHandler : IRequestHandler<GetReserveShopInvoceQuery, BaseCommandResponse<ShopInvoiceMelroriaDto>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;

        public GetReserveShopInvoceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ShopInvoiceMelroriaDto>> Handle(GetReserveShopInvoceQuery request, CancellationToken cancellationToken)
        {
            var result = await _unitOfWorkContext.GetUnitOfWork().BaseFactorRepository
                .GetReserveInvoiceMelroriaAsync(request.Serial, request.SaleSystemCode.GetValueOrDefault());

            // When nothing is found, the date conversion is skipped to avoid dereferencing null.
            // The response then carries a null Data.
            if(result != null)
            {
                result.DateLocal = result.Date.GetSystemDate();
            }

            return new BaseCommandResponse<ShopInvoiceMelroriaDto>
            {
                Data = result
            };
        }
    }
}
