/*
 * Dispatches one auto-print task asynchronously and returns no result.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;

namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant.AutoPrint.Dispatch;

public interface IAutoPrintDispatcher
{
    Task DispatchAsync(AutoTaskDto task);
}
