using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;

/// <summary>
/// Incoming calls logged by the caller-id device. dbName, when given, names the database whose
/// CallHistory table is used; null means the current one.
/// </summary>
public interface ICallHistoryRepository
{
    /// <summary>
    /// Returns the Id the new row was given.
    /// </summary>
    Task<long> InsertAsync(CallHistoryModel call, string dbName = null);
    Task<bool> DeleteAsync(long id, string dbName = null);
    Task<CallHistoryModel?> GetByIdAsync(long id, string dbName = null);
    /// <summary>
    /// The newest calls first, at most 300.
    /// </summary>
    Task<IEnumerable<CallHistoryModel>> GetAllAsync(string dbName = null);
    /// <summary>
    /// Every filter left null is not applied; at most 300 rows, newest first.
    /// </summary>
    Task<IEnumerable<CallHistoryModel>> GetAsync(string dbName = null, int? line = null, string? phoneNumber = null,
        CallStatus? status = null, int? deviceId = null, DateTime? from = null, DateTime? to = null);
}
