using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
using System;
using System.Linq;
using static System.Math;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
  #region Request
 public class GetTaxPayersInvoiceQuery : IRequest<BaseCommandResponse<IEnumerable<TaxHeader>>>
  {
    public IEnumerable<long> InvoiceSerials { get; set; }
  }
  #endregion
  #region Handler
  /// <summary>
  /// Represents the handler for the GetTaxPayersInvoiceQuery request.
  /// </summary>
 internal sealed class GetTaxPayersInvoiceQueryHandler : IRequestHandler<GetTaxPayersInvoiceQuery, BaseCommandResponse<IEnumerable<TaxHeader>>>
  {
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    #region Ctor
    public GetTaxPayersInvoiceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    #endregion
    public async Task<BaseCommandResponse<IEnumerable<TaxHeader>>> Handle(GetTaxPayersInvoiceQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var result = await unitOfWork.InvoiceRepository.GetTaxPayersInvoiceHeaderAsync(request.InvoiceSerials);
        foreach (var item in result)
        {
            var isCurrencyTemplates = item.inp == 7||item.inp==2;
            var isReturnedInvoice = item.ins == 4;
            item.Details = await GetTaxDetail(item.InvoiceSerial,isCurrencyTemplates, isReturnedInvoice);
            if(item.Details.First().cut.IsNotEmpty() && item.Details.First().cut.ToUpper()!="IRR")
                isCurrencyTemplates = true;
            item.Payments = (await unitOfWork.InvoiceRepository.GetTaxPayersInvoicePaymentsAsync(item.InvoiceSerial)).ToList();
            item.tadis = item.tprdis - item.tdis;
            item.tbill = item.tprdis - item.tdis + item.tvam;
            item.insp = Round(item.insp, 0, MidpointRounding.ToZero);
            item.cap = item.tbill - item.tvam - item.insp;
            item.tvop = item.tvam;
            item.indatim = Round(((item.DateM!.Value.Ticks - 25569L) * 86400L).ToDecimal(-1)).ToLong();
            item.indati2m = Round(((item.RegDateM!.Value.Ticks - 25569L) * 86400L).ToDecimal(-1)).ToLong();
            if (item.cdcdstr.IsNotEmpty())
            {  
               item.cdcd = item.cdcdstr!.GetSystemDate()!.Value.Subtract(new DateTime(1970, 1, 1)).TotalDays.ToInt(-1);
            }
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
            item.tvam = item.Details.Sum(x => x.vam);
            item.tbill = item.Details.Sum(x => x.tsstam);
            var tonw = item.Details.Sum(x => x.nw.ToDecimal());
            if (tonw > 0)
                item.tonw = tonw;
        }

        return new BaseCommandResponse<IEnumerable<TaxHeader>>
        {
            Data = result
        };
    }
    private async Task<List<TaxDetail>> GetTaxDetail(long serial,bool isCurrencyTemplates,bool isReturnedInvoice)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var data=new List<TaxDetail>();
        if (isReturnedInvoice)
            data = (await unitOfWork.InvoiceRepository.GetTaxPayersReturnedInvoiceDetailAsync(serial)).ToList();
        else
            data = (await unitOfWork.InvoiceRepository.GetTaxPayersInvoiceDetailAsync(serial)).ToList();

        foreach (var item in data!)
        {
            if (isCurrencyTemplates || (item.cut.IsNotEmpty() && item.cut.ToStringEmpty().ToUpper() != "IRR"))
            {
                item.ssrv = Round(item.prdis * item.exr, 0, MidpointRounding.ToZero);
                item.sscv = Round(item.prdis, 4, MidpointRounding.ToZero);
                item.cfee = Round(item.fee, 4, MidpointRounding.ToZero);
                item.fee = Round(item.fee * item.exr, 8, MidpointRounding.ToZero);
                item.prdis = Round(item.prdis * item.exr, 0, MidpointRounding.ToZero);
                item.dis = Round(item.dis * item.exr, 0, MidpointRounding.ToZero);
                item.adis = Round(item.adis * item.exr, 0, MidpointRounding.ToZero);
                item.vam = Round(item.vam * item.exr, 0, MidpointRounding.ToZero);
                item.cop = Round(item.cop * item.exr, 0, MidpointRounding.ToZero);
                item.vop = Round(item.vop * item.exr, 0, MidpointRounding.ToZero);
                item.tsstam = Round(item.tsstam * item.exr, 0, MidpointRounding.ToZero);
            }
            else item.fee = Round(item.fee, 8, MidpointRounding.ToZero);
            if (item.nw.HasValue)
            item.nw = Round(item.nw.Value, 8, MidpointRounding.ToZero);
        }
        return data;
    }
}
#endregion
