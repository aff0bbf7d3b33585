namespace RENNOTIA.Valtelix.Application.Contracts.IServices.IReports;

/// <summary>
/// The service that runs the reports a request offers; the custom mappers of the shop invoice
/// requests take it in their constructors. No caller here asks anything of it yet.
/// </summary>
public interface IReportRunnerService
{
}
