/*
 * Passes an invoice serial, fiscal year and print type to the repository's print-count lookup and
 * wraps the byte it returns, with no message set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Queries;

public class GetAutoPrintReportCountByInvoiceSerialQuery : IRequest<BaseCommandResponse<byte>>
{
    public long InvoiceSerial { get; set; }
    public short FiscalYear { get; set; }
    public AutoPrintType PrintType { get; set; }
}

internal sealed class GetAutoPrintReportCountByInvoiceSerialQueryHandler
    : IRequestHandler<GetAutoPrintReportCountByInvoiceSerialQuery, BaseCommandResponse<byte>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAutoPrintReportCountByInvoiceSerialQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<byte>> Handle(GetAutoPrintReportCountByInvoiceSerialQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().AutoPrintReportsRepository.GetPrintCountByInvoiceSerialAsync(
            (byte)request.PrintType, request.InvoiceSerial, request.FiscalYear);

        return new BaseCommandResponse<byte>
        {
            Data = data
        };
    }
}
