/*
 * Declares storage for auto-print report entries. Insert returns an AutoTaskDto, and the remaining
 * members update, delete, resend and page through entries. Further members look up the last code,
 * the last auto task and the print count for an invoice serial and fiscal year.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrintReports;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface IAutoPrintReportsRepository
{
    Task<AutoTaskDto> InsertAsync(AutoPrintReports entity);
    Task UpdateAsync(AutoPrintReports entity);
    Task DeleteAsync(long code);
    /// <summary>
    /// doneState is optional here, while UpdateDoneState takes an int task code with a nullable
    /// short and returns a bool.
    /// </summary>
    Task ResendAsync(long code, int? doneState = null);
    Task<AutoPrintReportsDto?> GetAsync(long code);
    Task<ResultSet<AutoPrintReportsDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1);
    Task<long> GetLastCodeAsync(long invoiceSerial, short fiscalYear, int printerCode);
    Task<AutoTaskDto?> GetLastAutoTaskAsync(long codeRef, string databaseName);
    Task<byte> GetPrintCountByInvoiceSerialAsync(byte printType, long invoiceSerial, short fiscalYear);
    Task<bool> UpdateDoneState(int autoTasksCode, short? doneState);
}
