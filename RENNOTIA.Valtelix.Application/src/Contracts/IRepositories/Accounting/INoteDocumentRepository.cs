/*
 * Declares writes and header reads for note documents, keyed by number and fiscal year, with
 * number, reference code and daily code maxima each taken per fiscal year, and the daily code also
 * per date.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Domain.Entities.Accounting.NoteDocumentAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;

public interface INoteDocumentRepository
{
    #region Commands

    Task InsertAsync(NoteDocument entity);
    Task UpdateAsync(NoteDocument entity);
    Task DeleteAsync(long number, short fiscalYear);

    #endregion

    #region Queries

    Task<DocumentDto> GetHeaderAsync(short fiscalYear, long number);
    Task<long> GetMaxNumberAsync(short fiscalYear);
    Task<long> GetMaxReferenceCodeAsync(short fiscalYear);
    Task<long> GetMaxDailyCodeAsync(short fiscalYear, DateTime date);

    #endregion
}
