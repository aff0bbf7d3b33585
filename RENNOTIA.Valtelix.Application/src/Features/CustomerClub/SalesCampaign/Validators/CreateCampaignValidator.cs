/*
 * Runs the shared CampaignValidator rules on create commands, so CreateCampaignCommand must be
 * usable as a CampaignParamDto.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Commands;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Validators;

public class CreateCampaignValidator : AbstractValidator<CreateCampaignCommand>
{
	public CreateCampaignValidator(ITranslate translate)
	{
		this.Include(new CampaignValidator(translate));
	}
}
