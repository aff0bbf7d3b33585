/*
 * Declares a settlement summary query for shop invoices whose filters are all optional, and
 * validates it. The validator rejects a query with no effective filter and a date range given in
 * the wrong order. The profile and the mapper add no mapping rules and no reports.
 */
using FluentValidation;
using Mapster;
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Constants;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices.IReports;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.Base.Container.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;

public class GetShopInvoiceSettlementSummaryQuery : IRequest<BaseCommandResponse<ShopInvoiceSettlementSummaryDto>>
{
    public bool? HasAccDocument { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public int? IssuerUserCode { get; set; }
    public ShopSystemType? SaleSystem { get; set; }
}

public class GetShopInvoiceSettlementSummaryQueryValidator : AbstractValidator<GetShopInvoiceSettlementSummaryQuery>
{
    public GetShopInvoiceSettlementSummaryQueryValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // Passes whenever at least one filter is set. HasAccDocument counts as set when it is true
        // or null, because only an explicit false fails the first test. So a query with
        // HasAccDocument false and every other field null is the only one rejected.
        RuleFor(x => x)
            .Must(x => x.HasAccDocument != false
                       || x.FromDate is not null
                       || x.ToDate is not null
                       || x.IssuerUserCode is not null
                       || x.SaleSystem is not null)
            .WithMessage(translate.GetValue("حداقل یکی از فیلترهای جستجو را وارد کنید"));

        // Order is compared only when both dates are present, so a range open at one end passes,
        // and equal dates are allowed.
        When(x => x.FromDate is not null && x.ToDate is not null, () =>
        {
            RuleFor(x => x.FromDate!.Value)
                .LessThanOrEqualTo(x => x.ToDate!.Value)
                .WithMessage(translate.GetValue("تاریخ شروع باید قبل یا مساوی تاریخ پایان باشد"));
        });
    }
}

internal class GetShopInvoiceSettlementSummaryQueryProfile : MapsterProfile
{
    public GetShopInvoiceSettlementSummaryQueryProfile()
    {
    }
}

public class GetShopInvoiceSettlementSummaryQueryCustomMapper(IConfiguration configuration, IReportRunnerService reportRunnerService)
    : MapsterTypeAdapterConfigurationHandler<GetShopInvoiceSettlementSummaryQuery, ShopInvoiceSettlementSummaryDto>(configuration, reportRunnerService)
{
    /// <summary>
    /// Returns the Config of a new default mapping with no custom rules.
    /// </summary>
    public override TypeAdapterConfig Configurations => TypeAdapterConfig<GetShopInvoiceSettlementSummaryQuery, ShopInvoiceSettlementSummaryDto>
        .NewConfig().Config;

    protected override IEnumerable<ReportConfig>? BuildReports() => null;
}
