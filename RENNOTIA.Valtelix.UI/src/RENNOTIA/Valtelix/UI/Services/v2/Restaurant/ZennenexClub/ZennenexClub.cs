using MediatR;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DesignPattern.ZennenexClub;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Discount;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Utils;

using System;
using System.Net;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.UI.Services.v2.Restaurant.ZennenexClub;
/// <summary>
/// v2 For ZennenexClub
/// </summary>
[Tags("Restaurant")]
[Produces("application/json")]
[ApiController]
[Route("Api/v2/Restaurant/[controller]/[action]")]
[ApiExplorerSettings(GroupName = "v2")]
public class ZennenexClub : ControllerBase
{
	#region [ - - - - - - - - Properties - - - - - - - - ]
	private readonly ZennenexClubFacade _zennenexFacade;
	#endregion [ - - - - - - - - Properties - - - - - - - - ]

	#region [ - - - - - - - - Constructor - - - - - - - - ]

	/// <summary>
	/// Only the facade is kept; the mediator and service parameters are accepted but unused.
	/// </summary>
	public ZennenexClub(IMediator mediator, IZennenexClubService zennenexClubService, ZennenexClubFacade zennenexFacade)
	{
		this._zennenexFacade = zennenexFacade;
	}

	/// <summary>
	/// The facade's reply is returned as is, with status 200.
	/// </summary>
	[HttpPost]
	public async Task<IActionResult> GetZennenexDiscountV2(RestaurantDiscountRequestV2 discountRequest)
	{
		try
		{
			var response = await _zennenexFacade.GetDiscountV2(discountRequest);
			return Ok(response);
		}
		catch (Exception ex)
		{
			// Any exception becomes a 500 whose body is ZennenexResultDto carrying only the
			// exception message, so callers get the same shape as a facade result.
			return StatusCode((int)HttpStatusCode.InternalServerError,
				new ZennenexResultDto<ZennenexDefaultResult>(
					ex.Message));
		}
	}

	/// <summary>
	/// Marks a discount as used at the club; errors use the same 500 body as GetZennenexDiscountV2.
	/// </summary>
	[HttpPost]
	public async Task<IActionResult> SetZennenexDiscountUsed(RestaurantSetDiscountUsedRequest setRequest)
	{
		try
		{
			var response = await _zennenexFacade.SetDiscountUsed(setRequest);
			return Ok(response);
		}
		catch (Exception ex)
		{
			return StatusCode((int)HttpStatusCode.InternalServerError,
				new ZennenexResultDto<ZennenexDefaultResult>(
					ex.Message));
		}
	}

	/// <summary>
	/// Manual trigger of the same category sync the scheduled job runs once per instance.
	/// </summary>
	[HttpPost]
	public async Task<IActionResult> UpdateProductCategories()
	{
		try
		{
			var response = await _zennenexFacade.UpdateProductCategories();
			return Ok(response);
		}
		catch (Exception ex)
		{
			return StatusCode((int)HttpStatusCode.InternalServerError,
				new ZennenexResultDto<ZennenexDefaultResult>(
					ex.Message));
		}
	}

	/// <summary>
	/// Manual trigger of the invoice upload that ZennenexClubInvoiceSender also runs on schedule;
	/// nothing here prevents the two overlapping.
	/// </summary>
	[HttpPost]
	public async Task<IActionResult> UpdateInvoices()
	{
		try
		{
			var response = await _zennenexFacade.UpdateInvoices();
			return Ok(response);
		}
		catch (Exception ex)
		{
			return StatusCode((int)HttpStatusCode.InternalServerError,
				new ZennenexResultDto<ZennenexDefaultResult>(
					ex.Message));
		}
	}

	#endregion [ - - - - - - - - Constructor - - - - - - - - ]
}
