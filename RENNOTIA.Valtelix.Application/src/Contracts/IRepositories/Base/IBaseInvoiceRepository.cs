namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Base;

/// <summary>
/// Contract shared by the invoice repositories built on the base factor tables (Factor and
/// RizFactor): sale invoices and warehouse documents.
/// </summary>
public interface IBaseInvoiceRepository
{
}
