/*
 * Runs the shared CampaignValidator rules on update commands, so UpdateCampaignCommand must be
 * usable as a CampaignParamDto.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Commands;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Validators;

public class UpdateCampaignValidator : AbstractValidator<UpdateCampaignCommand>
{
	public UpdateCampaignValidator(ITranslate translate)
	{
		this.Include(new CampaignValidator(translate));
	}
}
