/*
 * Assembles the invoice data sent to the taxpayers system for the requested serials. The
 * repository loads the headers first. For each header, GetTaxDetail loads the line items from
 * either the returned-invoice query or the normal one and rescales currency lines. Payments are
 * then attached, and the header totals and timestamps are recomputed. Later assignments override
 * earlier ones, so the order of the total calculations decides the final values.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;


namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
internal sealed class GetTaxPayersInvoiceQueryHandler : IRequestHandler<GetTaxPayersInvoiceQuery, BaseCommandResponse<IEnumerable<TaxHeader>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetTaxPayersInvoiceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

#pragma warning disable
    public async Task<BaseCommandResponse<IEnumerable<TaxHeader>>> Handle(GetTaxPayersInvoiceQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork _unitOfWork = _unitOfWorkContext.GetUnitOfWork();


        IEnumerable<TaxHeader> taxPayers = await _unitOfWork.InvoiceRepository.GetTaxPayersInvoiceHeaderAsync(request.InvoiceSerials);

        foreach (TaxHeader item in taxPayers)
        {
            // A header is a currency template when inp is 7 or 2. This value, taken before the
            // check below, decides how GetTaxDetail converts its lines.
            bool isCurrencyTemplates = item.inp == 7 || item.inp == 2;
            bool isReturnedInvoice = item.ins == 4; //صورتحساب برگشتی
            item.Details = await GetTaxDetail(item.InvoiceSerial, isCurrencyTemplates, isReturnedInvoice);
            // Every header needs at least one detail row because First() is read here. A first
            // line with a non-empty currency other than IRR also switches on the currency totals
            // below.
            if (item.Details.First().cut.IsNotEmpty() && item.Details.First().cut.ToUpper() != "IRR")
            {
                isCurrencyTemplates = true;
            }

            IEnumerable<TaxPayment> payments = await _unitOfWork.InvoiceRepository.GetTaxPayersInvoicePaymentsAsync(item.InvoiceSerial);
            item.Payments = payments.ToList();

            // For example, with tprdis 1000, tdis 100 and tvam 81, tadis is 900 and tbill is 981.
            // insp is truncated toward zero, so 12.7 becomes 12, and cap is tbill minus tvam minus
            // insp.
            item.tadis = item.tprdis - item.tdis;
            item.tbill = (item.tprdis - item.tdis) + item.tvam;
            item.insp = Math.Round(item.insp, 0, MidpointRounding.ToZero);
            item.cap = item.tbill - item.tvam - item.insp;
            item.tvop = item.tvam;
            // The OLE Automation value minus 25569, times 86400, is rounded to a long, so an
            // OADate of 25570.5 gives 129600. A null DateM or RegDateM makes Value throw.
            item.indatim = (Math.Round(((item.DateM.Value.ToOADate() - 25569) * 86400).ToDecimal(-1)).ToLong(-1));
            item.indati2m = (Math.Round(((item.RegDateM.Value.ToOADate() - 25569) * 86400).ToDecimal(-1)).ToLong(-1));

            if (item.cdcdstr.IsNotEmpty())
            {
                item.cdcd = item.cdcdstr.GetSystemDate().Value.Subtract(new DateTime(1970, 1, 1)).TotalDays.ToInt(-1);
            }

            // For currency invoices, every header total is replaced by the sum of the converted
            // detail fields, discarding the values computed above.
            if (isCurrencyTemplates)
            {
                item.torv = item.Details.Sum(x => x.ssrv);
                item.tocv = item.Details.Sum(x => x.sscv);
                item.cap = item.Details.Sum(x => x.cop);
                item.tvop = item.Details.Sum(x => x.vop);
                item.tbill = item.Details.Sum(x => x.tsstam);
                item.tvam = item.Details.Sum(x => x.vam);
                item.tadis = item.Details.Sum(x => x.adis);
                item.tprdis = item.Details.Sum(x => x.prdis);
                item.tdis = item.Details.Sum(x => x.dis);
            }
            // tvam and tbill always come from the details in either branch. cap and tvop were
            // already set from the header's own tvam before this overwrite.
            item.tvam = item.Details.Sum(x => x.vam);
            item.tbill = item.Details.Sum(x => x.tsstam);

            decimal totalNw = item.Details.Sum(x => x.nw.ToDecimal(0));
            if (totalNw > 0)
            {
                item.tonw = totalNw;
            }
        }
        return new BaseCommandResponse<IEnumerable<TaxHeader>>
        {
            Data = taxPayers
        };
    }

    private async Task<List<TaxDetail>> GetTaxDetail(long serial, bool isCurrencyTemplates, bool isReturnedInvoice)
    {
        IUnitOfWork _unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        List<TaxDetail> details;

        if (isReturnedInvoice)
        {
            details = (await _unitOfWork.InvoiceRepository.GetTaxPayersReturnedInvoiceDetailAsync(serial)).ToList();
        }
        else
        {
            details = (await _unitOfWork.InvoiceRepository.GetTaxPayersInvoiceDetailAsync(serial)).ToList();
        }

        foreach (var item in details)
        {
            // A line is converted when the header is a currency template, or when the line's own
            // currency unit is set and is not IRR.
            if (isCurrencyTemplates || (item.cut.IsNotEmpty() && item.cut.ToStringEmpty().ToUpper() != "IRR"))
            {
                // ssrv, sscv and cfee read prdis and fee before those fields are overwritten
                // below, so this order must stay. For example, prdis 10.5 with exr 3 gives ssrv 31
                // and sscv 10.5.
                item.ssrv = Math.Round(item.prdis * item.exr, 0, MidpointRounding.ToZero);
                item.sscv = Math.Round(item.prdis, 4, MidpointRounding.ToZero);
                item.cfee = Math.Round(item.fee, 4, MidpointRounding.ToZero);
                item.fee = Math.Round(item.fee * item.exr, 8, MidpointRounding.ToZero);
                item.prdis = Math.Round(item.prdis * item.exr, 0, MidpointRounding.ToZero);
                item.dis = Math.Round(item.dis * item.exr, 0, MidpointRounding.ToZero);
                item.adis = Math.Round(item.adis * item.exr, 0, MidpointRounding.ToZero);
                item.vam = Math.Round(item.vam * item.exr, 0, MidpointRounding.ToZero);
                item.cop = Math.Round(item.cop * item.exr, 0, MidpointRounding.ToZero);
                item.vop = Math.Round(item.vop * item.exr, 0, MidpointRounding.ToZero);
                item.tsstam = Math.Round(item.tsstam * item.exr, 0, MidpointRounding.ToZero);
            }
            else
            {
                item.fee = Math.Round(item.fee, 8, MidpointRounding.ToZero);
            }
            if (item.nw is not null)
            {
                item.nw = Math.Round(item.nw.Value, 8, MidpointRounding.ToZero);
            }
        }
        return details;
    }
}
