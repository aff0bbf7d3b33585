/*
 * Quartz job that, when the club setting is enabled, syncs product categories through the facade
 * once per job instance and then sends invoices on every run. Any exception is written to the file
 * log and not rethrown.
 */
using Microsoft.Extensions.Configuration;
using Quartz;
using RENNOTIA.Valtelix.Application.DesignPattern.ZennenexClub;
using RENNOTIA.Valtelix.Application.Utils;
using Utils;

namespace RENNOTIA.Valtelix.UI
{
    /// <summary>
    /// Quartz will not start a second run of this job while one is still running.
    /// </summary>
    [DisallowConcurrentExecution]
    public class ZennenexClubInvoiceSender : IJob
    {
        private readonly ZennenexClubFacade _zennenexClubFacade;
        /// <summary>
        /// Stays false if UpdateProductCategories throws, so the next run retries the category sync
        /// before sending invoices.
        /// </summary>
        private bool _isCategorySynced;
        private bool _isCustomerClubEnable;

        public ZennenexClubInvoiceSender(ZennenexClubFacade zennenexClubFacade, IConfiguration config)
        {
            _zennenexClubFacade = zennenexClubFacade;
            _isCategorySynced = false;
            // Read only here, so a configuration change has no effect until a new instance is
            // built.
            _isCustomerClubEnable = config["ZennenexClub:IsEnable"].ToBool();
        }

        public async ValueTask Execute(IJobExecutionContext context, CancellationToken cancellationToken)
        {
            try
            {
                if (_isCustomerClubEnable)
                {
                    if (!_isCategorySynced)
                    {
                        await _zennenexClubFacade.UpdateProductCategories();
                        _isCategorySynced = true;
                    }
                    await _zennenexClubFacade.UpdateInvoices();
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so Quartz treats the run as completed.
                FileLogger.LogError($"Message: {ex.Message}\n" +
                                    $"StackTrace: {ex.StackTrace}");
            }
        }
    }
}
