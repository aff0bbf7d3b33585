/*
 * Request to update an ordering. It carries the ordering fields it inherits plus the ordering
 * code, invoice serial, fiscal year and a return-from-canceled flag, along with ClearSettle, which
 * is false unless set.
 */
using System.Diagnostics.CodeAnalysis;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class UpdateOrderingCommand : OrderingParamDto, IRequest<BaseCommandResponse<bool>> {
    public long? Code { get; set; }
    public long? InvoiceSerial { get; set; }
    public bool? IsReturnFromCanceled { get; set; }
    public short FiscalYear { get; set; }
    public bool ClearSettle { get; set; } = false;
}
