/*
 * Request to confirm or unconfirm orders, each serial paired with its own fiscal year, optionally
 * triggering store auto-print.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class ConfirmOrderingWithFiscalYearCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<InvoiceSerialDataDto> InvoiceSerialsData { get; set; } = [];
    public bool IsConfirmed { get; set; }
    public bool IsStoreAutoPrint { get; set; }
}
