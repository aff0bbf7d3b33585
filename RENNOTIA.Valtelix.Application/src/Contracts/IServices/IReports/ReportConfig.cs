namespace RENNOTIA.Valtelix.Application.Contracts.IServices.IReports;

/// <summary>
/// One report a request offers, as a custom mapper's BuildReports lists them; the shop invoice
/// mappers offer none (null).
/// </summary>
public class ReportConfig
{
}
