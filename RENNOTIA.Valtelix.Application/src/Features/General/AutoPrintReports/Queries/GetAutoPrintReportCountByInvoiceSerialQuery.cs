/*
 * Counts the auto-print reports recorded for one invoice serial, print type and fiscal year, and
 * wraps that count in a response. The handler passes the query's three fields straight to the
 * repository and adds no checks of its own. Because the result is carried as a byte, the count can
 * only be reported in the range 0 to 255.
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

internal sealed class GetAutoPrintReportCountByInvoiceSerialQueryHandler : IRequestHandler<GetAutoPrintReportCountByInvoiceSerialQuery, BaseCommandResponse<byte>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetAutoPrintReportCountByInvoiceSerialQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<byte>> Handle(GetAutoPrintReportCountByInvoiceSerialQuery request, CancellationToken cancellationToken)
    {
        var repository = _unitOfWorkContext.GetUnitOfWork();

        // The repository takes the print type as a raw byte, so the enum is cast to its numeric
        // value. The arguments go in the order type, serial, year.
        var count = await repository.AutoPrintReportsRepository.GetPrintCountByInvoiceSerialAsync((byte)request.PrintType, 
                                                                                                          request.InvoiceSerial, 
                                                                                                          request.FiscalYear);

        return new BaseCommandResponse<byte>
        {
            Data = count
        };
    }
}
