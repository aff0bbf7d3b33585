using Mapster;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IServices.IReports;

namespace RENNOTIA.Valtelix.Application.Features.Base.Container.Queries;

/// <summary>
/// Base of a request's custom mapper: the Mapster configuration from TSource to TDestination and
/// the reports the request offers, built with the program's configuration and report runner.
/// </summary>
public abstract class MapsterTypeAdapterConfigurationHandler<TSource, TDestination>(
    IConfiguration configuration,
    IReportRunnerService reportRunnerService)
{
    protected IConfiguration Configuration { get; } = configuration;
    protected IReportRunnerService ReportRunnerService { get; } = reportRunnerService;

    public abstract TypeAdapterConfig Configurations { get; }

    protected abstract IEnumerable<ReportConfig>? BuildReports();
}
