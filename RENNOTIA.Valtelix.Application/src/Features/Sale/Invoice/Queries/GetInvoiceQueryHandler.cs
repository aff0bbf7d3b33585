/*
 * Fetches a single invoice through the invoice repository's general listing call, narrowed by
 * serial, and answers with a translated failure when nothing matches.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Enums.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;

/// <summary>
/// Reads one invoice by its serial and fiscal year from the same list the invoice grid reads, and
/// fills its local date for display.
/// </summary>
internal sealed class GetInvoiceQueryHandler : IRequestHandler<GetInvoiceQuery, BaseCommandResponse<InvoiceDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public GetInvoiceQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<InvoiceDto>> Handle(GetInvoiceQuery request, CancellationToken cancellationToken)
    {
        // SendStatus.All keeps the tax send status from narrowing the match; no sort is given and
        // page 0 is asked for. Example: serial 125 becomes the filter text WHERE Serial = 125.
        var result = await _unitOfWorkContext.GetUnitOfWork().InvoiceRepository
            .GetAll2(request.FiscalYear, SendStatus.All, $"WHERE Serial = {request.Serial}", null!, 0);

        var invoice = result.Result.FirstOrDefault();
        if (invoice == null)
            return BaseCommandResponse<InvoiceDto>.Failure(_translate.GetValue("فاکتور وجود ندارد"));

        // DateLocal is derived from Date by GetSystemDate before the invoice is returned.
        invoice.DateLocal = invoice.Date.GetSystemDate();
        return new BaseCommandResponse<InvoiceDto> { Data = invoice };
    }
}
