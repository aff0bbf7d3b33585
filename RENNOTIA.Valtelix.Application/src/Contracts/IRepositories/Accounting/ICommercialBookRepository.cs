/*
 * Declares persistence for commercial book entries keyed by int code, with ConfirmAsync and
 * RetConfirmAsync beside insert, update and delete. Date ranges are passed as strings.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.Accounting;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
public interface ICommercialBookRepository
{
    Task InsertAsync(CommercialBookInfo entity);
    Task UpdateAsync(CommercialBookInfo entity);
    Task DeleteAsync(int code);
    Task ConfirmAsync(int code);
    Task RetConfirmAsync(int code);

    Task<CommercialBookDto> GetAsync(int code);
    Task<ResultSet<CommercialBookDto>> GetAllAsync(string fromDate, string toDate, int? state, string? filter = null, string? sort = null, int pageNo = -1);

    /// <summary>
    /// Returns a count for a fiscal year and a string date range, while ConfirmedDocsAsync over
    /// such a range returns only a bool.
    /// </summary>
    Task<int> GetUnConfirmedDocCountAsync(int fiscalYear, string fromDate, string toDate, bool isMarja);
    Task<bool> ConfirmedDocsAsync(int fiscalYear, string fromDate, string toDate);
}
