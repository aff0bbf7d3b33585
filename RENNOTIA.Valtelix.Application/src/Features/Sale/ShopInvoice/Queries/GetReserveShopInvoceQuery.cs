/*
 * Answers a MediatR query for a reserved shop invoice. The handler looks the invoice up through
 * the unit of work's BaseFactorRepository by serial and sale system code, fills DateLocal from
 * Date, and wraps the result in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries
{
    public class GetReserveShopInvoceQuery : IRequest<BaseCommandResponse<ShopInvoiceMelroriaDto>>
    {
        public Int64 Serial { get; set; }
        public Int16 FiscalYear { get; set; }
        public Int16? SaleSystemCode { get; set; }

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
            // A null SaleSystemCode reaches the repository as 0, because GetValueOrDefault returns
            // the type's default; the null-forgiving operator changes nothing at run time.
            var data = await _unitOfWorkContext.GetUnitOfWork().BaseFactorRepository.GetReserveInvoiceMelroriaAsync(request.Serial, request.SaleSystemCode!.GetValueOrDefault());

            // When no invoice is found, the handler still returns a response, with Data left null,
            // and does not throw.
            if (data is not null)
                data.DateLocal = data.Date.GetSystemDate();
            return new BaseCommandResponse<ShopInvoiceMelroriaDto>
            {
                Data = data
            };
        }
    }
}
