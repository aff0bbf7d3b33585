/*
 * Auto print report contract: create, read, update and delete by long code, a paged listing, a
 * resend with an optional done state, and auto task reads and done-state updates. Insert returns a
 * nullable AutoTaskDto.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrintReports;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General
{
  public interface IAutoPrintReportsRepository
  {
    Task<AutoTaskDto?> InsertAsync(AutoPrintReports entity);
    Task UpdateAsync(AutoPrintReports entity);
    Task DeleteAsync(long code);

    Task ResendAsync(long code, int? doneState = null);

    Task<AutoPrintReportsDto?> GetAsync(long code);
    Task<ResultSet<AutoPrintReportsDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1);

    /// <summary>
    /// These lookups are keyed on invoice serial plus fiscal year, and the print count comes back
    /// as a byte.
    /// </summary>
    Task<long> GetLastCodeAsync(long invoiceSerial, short fiscalYear, int printerCode);
    Task<AutoTaskDto?> GetLastAutoTaskAsync(long codeRef, string databaseName);
    Task<byte> GetPrintCountByInvoiceSerialAsync(byte printType, long invoiceSerial, short fiscalYear);
    Task<bool> UpdateDoneState(int autoTasksCode, short? doneState);
  }
}
