/*
 * Accounting document checks that return error messages: one by document number, date and fiscal
 * year, the other from a Document entity.
 */
using RENNOTIA.Valtelix.Domain.Entities.Accounting;

namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Accounting;

public interface IDocumentValidation
{
    Task<IEnumerable<string>> GetBalanceTypeOfSubsidiariesErrorsAsync(
        long documentNumber,
        DateTime documentDate,
        short fiscalYear);

    Task<IEnumerable<string>> GetDetailAccountMaxCreditErrorsAsync(Document entity);
}
