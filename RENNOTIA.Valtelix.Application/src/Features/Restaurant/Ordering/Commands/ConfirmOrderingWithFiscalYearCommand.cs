/*
 * Request to set or undo the confirmed state of invoices that each carry their own fiscal year,
 * optionally running store auto-print per invoice.
 */
using System.Collections.Generic;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class ConfirmOrderingWithFiscalYearCommand : IRequest<BaseCommandResponse<bool>>
{
    public bool IsConfirmed { get; set; }

    public bool IsStoreAutoPrint { get; set; }

    public IEnumerable<InvoiceSerialDataDto> InvoiceSerialsData { get; set; } = [];
   
}
