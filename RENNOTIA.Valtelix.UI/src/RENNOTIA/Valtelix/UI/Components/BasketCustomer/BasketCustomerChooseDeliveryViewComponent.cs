/*
 * Renders the basket's customer picker. When a code is given, it fetches that audience through
 * MediatR and fills in the code, name and mobile number. Otherwise, or when nothing is found, it
 * renders an empty model. The three settings arguments are copied into the model unchanged in both
 * branches.
 */
using MediatR;

using Microsoft.AspNetCore.Mvc;

using RENNOTIA.Valtelix.Application.DTOs.General.Audience;
using RENNOTIA.Valtelix.Application.Features.General.Audience.Queries;
using RENNOTIA.Valtelix.Application.Responses;

using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.UI.Components.BasketCustomer;

public class BasketCustomerChooseDeliveryViewComponent : ViewComponent
{
	#region [ - - - - - - - - Services - - - - - - - - ]
	protected readonly IMediator _mediator;
	#endregion

	#region [ - - - - - - - - Constructor - - - - - - - - ]
	//*-----------------------------------------------------------
	public BasketCustomerChooseDeliveryViewComponent(IMediator mediator)
	{
		_mediator = mediator;
	}
	#endregion

	public async Task<IViewComponentResult> InvokeAsync(
		long? code,
		bool allowEditCustomer = true,
		DataSyncMode syncMode = DataSyncMode.Title,
		ModifyModeData modifyMode = ModifyModeData.Add)
	{
		// A null code skips the query entirely, so the component can be invoked with no customer
		// chosen.
		if (code != null)
		{
			GetAudienceQuery request = new GetAudienceQuery { Code = code.Value };
			// result.Data is checked, so an unknown code falls through to rendering an empty
			// picker.
			BaseCommandResponse<AudienceDto> result = await _mediator.Send(request);

			// The null-conditional also covers a null response. Only code, name and mobile number
			// are carried over from the fetched audience.
			if (result?.Data != null)
			return View(new AudienceWithSettingsDto
			{
				AudienceItem = new AudienceItemDto
				{
					Code = result.Data.Code,
					Name = result.Data.Name,
					MobileNo = result.Data.MobileNo,
				},
				AllowEditCustomer = allowEditCustomer,
				ModifyMode = modifyMode,
				SyncMode = syncMode
			});
		}

		return View(new AudienceWithSettingsDto
		{
			AllowEditCustomer = allowEditCustomer,
			ModifyMode = modifyMode,
			SyncMode = syncMode
		});
	}
}
