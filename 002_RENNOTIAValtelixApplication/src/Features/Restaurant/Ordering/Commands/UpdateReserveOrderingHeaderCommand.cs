using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class UpdateReserveOrderingHeaderCommand : ReserveOrderingHeaderParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long InvoiceSerial { get; set; }
    public short FiscalYear { get; set; }
}
