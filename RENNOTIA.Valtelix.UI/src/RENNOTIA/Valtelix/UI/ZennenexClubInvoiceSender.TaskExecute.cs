/*
 * A Quartz job that uploads invoices through the facade on each run while the club setting is
 * enabled. Before the first upload it syncs product categories once per instance. Failures are
 * written to the file log and do not propagate.
 */
using RENNOTIA.Valtelix.Application.DesignPattern.ZennenexClub;
using RENNOTIA.Valtelix.Application.Utils;

using Microsoft.Extensions.Configuration;

using Quartz;

using System;
using System.Threading.Tasks;

using Utils;

namespace RENNOTIA.Valtelix.UI;

[DisallowConcurrentExecution]
public class ZennenexClubInvoiceSender : IJob
{
	private readonly ZennenexClubFacade _zennenexClubFacade;
	private bool _isCategorySynced;
	private bool _isCustomerClubEnable;

	public ZennenexClubInvoiceSender(ZennenexClubFacade zennenexClubFacade, IConfiguration config)
	{
		_zennenexClubFacade = zennenexClubFacade;
		_isCategorySynced = false;
		_isCustomerClubEnable = config["ZennenexClub:IsEnable"].ToBool();
	}

	public async Task Execute(IJobExecutionContext context)
	{
		try
		{
			if (_isCustomerClubEnable)
			{
				// The flag is set only after the sync succeeds, so a sync that throws is retried
				// on the next run before any invoices are sent.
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
			FileLogger.LogError($"Message: {ex.Message}\n" +
					    $"StackTrace: {ex.StackTrace}");
		}
	}
}
