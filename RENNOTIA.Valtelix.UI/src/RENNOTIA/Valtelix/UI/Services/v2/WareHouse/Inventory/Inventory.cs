/*
 * Exposes two warehouse inventory queries as v2 POST endpoints. Each action takes the query from
 * the request body, sends it unchanged through MediatR and returns the handler's response. The
 * mediator comes from the StoreApi base.
 */
using AutoMapper;

using MediatR;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Inventory;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Inventory.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.UI.Services.v2.Base;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.UI.Services.v2.WareHouse.Inventory;

/// <summary>
/// v2 For Inventory
/// </summary>
[Tags("WareHouse/Inventory")]
public class Inventory : StoreApi
{
	#region [ - - - - - - - - Constructor - - - - - - - - ]

	/// <summary>
	/// Holds no state of its own; every dependency is forwarded to the base constructor in the same
	/// order.
	/// </summary>
	public Inventory(IMediator mediator, IMapper mapper, ITokenHelper tokenHelper, ITranslate translate,
		IHttpContextAccessor httpContextAccessor, Microsoft.AspNetCore.Hosting.IWebHostEnvironment webHostEnvironment) :
		base(mediator, mapper, tokenHelper, translate, httpContextAccessor, webHostEnvironment)
	{
	}

	#endregion [ - - - - - - - - Constructor - - - - - - - - ]

	#region [ - - - - - - - - Action - - - - - - - - ]

	#region [ - - - - - - - - Queries - - - - - - - - ]

	/// <summary>
	/// گروه بندی شده موجودی بر اساس کدینگ
	/// </summary>
	/// <param name="model"></param>
	/// <returns></returns>
	[HttpPost]
	public async Task<ActionResult<BaseCommandResponse<ResultSet<ProductInventoryGroupedbyTrackingDto>>>> GetGroupedbyTracking(
		[FromBody] GetInventoryGroupedbyTrackingQuery model)
	{
		#region [-  Run Request 	-]
		// The body-bound query is itself the MediatR request, so nothing is mapped. The result
		// goes back with status 200 whatever it contains.
		var response = await _mediator.Send(model);
		return Ok(response);
		#endregion
	}


	/// <summary>
	/// لیست خطاهای حسابداری انبار
	/// </summary>
	/// <param name="model"></param>
	/// <returns></returns>
	[HttpPost]
	public async Task<ActionResult<BaseCommandResponse<IEnumerable<string>>>> GetControlErrors(
		[FromBody] GetInventoryControlErrorsQuery model)
	{
		#region [-  Run Request 	-]
		// Same pattern as the grouped query; the error messages come back with status 200.
		var response = await _mediator.Send(model);
		return Ok(response);
		#endregion
	}

	#endregion

	#endregion [ - - - - - - - - Action - - - - - - - - ]
}
