/*
 * Defines the MediatR query for the settlement rows of one shop invoice, which answers with a
 * sequence of ShopInvoiceSettlementDto inside a BaseCommandResponse, together with its validator
 * and mapping setup. The validator checks only the fiscal year, through the fiscal year repository
 * from the unit of work. The profile holds no rules, and the custom mapper registers a bare config
 * with no reports.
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
using RENNOTIA.Valtelix.Application.Features.Base.Container.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;

/// <summary>
/// Request for the settlement rows of one shop invoice, identified by its serial within a fiscal
/// year.
/// </summary>
public record GetShopInvoiceSettlementQuery : IRequest<BaseCommandResponse<IEnumerable<ShopInvoiceSettlementDto>>>
{
    /// <summary>
    /// No validator rule covers this value, so zero or an unknown serial passes validation.
    /// </summary>
    public long Serial { get; set; }
    /// <summary>
    /// Compared against the Code of a fiscal year record, not against a calendar year value
    /// computed here.
    /// </summary>
    public short FiscalYear { get; set; }
}
public class GetShopInvoiceSettlementQueryValidator : AbstractValidator<GetShopInvoiceSettlementQuery>
{
    public GetShopInvoiceSettlementQueryValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The fiscal year must exist and be active. An inactive year fails validation even if the
        // invoice exists in it.
        _ = RuleFor(x => x.FiscalYear)
              .MustAsync(async (r, FiscalYear, cancellationToken)
                      => await unitOfWorkContext.GetUnitOfWork().FiscalYearRepository
                              .IsExiteAsync(x => x.Code == r.FiscalYear && x.IsActive, cancellationToken))
              .WithMessage(translate.GetValue("سال مالی صحیح نمی باشد"));
    }

}


internal class GetShopInvoiceSettlementQueryProfile : MapsterProfile
{
    public GetShopInvoiceSettlementQueryProfile()
    {

    }
}

public class GetShopInvoiceSettlementQueryCustomMapper(IConfiguration configuration, IReportRunnerService reportRunnerService)
    : MapsterTypeAdapterConfigurationHandler<GetShopInvoiceSettlementQuery, ShopInvoiceSettlementDto>(configuration, reportRunnerService)
{
    /// <summary>
    /// The mapped pair is the query and a single ShopInvoiceSettlementDto, not the sequence the
    /// query returns. NewConfig runs on every read of the property.
    /// </summary>
    public override TypeAdapterConfig Configurations => TypeAdapterConfig<GetShopInvoiceSettlementQuery, ShopInvoiceSettlementDto>
              .NewConfig().Config;

    protected override IEnumerable<ReportConfig>? BuildReports() => null;
}
