// Stand-in, not the program's own code: the automatic-print client (the print agent on the
// restaurant's machine that takes a queued print job and prints it) is a device-side program that
// can't be had here. This dispatcher stands where that client is reached: it writes each job it
// would hand over to the log and completes, so the resend-print commands run through.
using Microsoft.Extensions.Logging;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant.AutoPrint.Dispatch;
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;

namespace Stubs.AutoPrint;

public class LoggingAutoPrintDispatcher(ILogger<LoggingAutoPrintDispatcher> logger) : IAutoPrintDispatcher
{
    public Task DispatchAsync(AutoTaskDto task)
    {
        logger.LogInformation("Print job {Code} of report {ReportCode} for session {SessionId} on {DataBaseName}, due {DueDateTime}: {ReportParams}",
            task.Code, task.AutoPrintReportsCode, task.SessionId, task.DataBaseName, task.DueDateTime, task.ReportParams);
        return Task.CompletedTask;
    }
}
