/*
 * Resend request in which each entry carries its own invoice serial and fiscal year; a FiscalYear
 * of 0 is resolved by the handler.
 */
using MediatR;
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Commands;

public class ResendAutoPrintReportYearCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<InvoiceSerialDataDto> InvoiceSerials { get; set; }
    public AutoPrintType PrintType { get; set; }
}
