using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands
{
    /// <summary>
    /// Carries the order fields from OrderingParamDto plus the keys identifying the order and its
    /// invoice.
    /// </summary>
    public class UpdateOrderingCommand : OrderingParamDto, IRequest<BaseCommandResponse<bool>>
    {
        public long? Code { get; set; }

        /// <summary>
        /// شماره سریال صورتحساب فروش
        /// </summary>
        public long? InvoiceSerial { get; set; }

        public bool? IsReturnFromCanceled { get; set; }
        /// <summary>
        /// Not nullable, so it is 0 when the caller omits it.
        /// </summary>
        public short FiscalYear { get; set; }
        public bool ClearSettle { get; set; }
    };

}
