/*
 * Request to resend auto-prints for several invoice serials in one fiscal year and print type,
 * answered by a boolean command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Commands;

public class ResendAutoPrintReportCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> InvoiceSerials { get; set; }
    public short FiscalYear { get; set; }
    public AutoPrintType PrintType { get; set; }
}
