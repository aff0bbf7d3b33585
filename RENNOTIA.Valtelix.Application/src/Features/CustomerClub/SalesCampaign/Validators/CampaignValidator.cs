/*
 * Holds the shared campaign rules: Discounts must not be empty, and Notification must be present
 * with a TemplateCode above zero.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Validators;

public class CampaignValidator : AbstractValidator<CampaignParamDto>
{
	public CampaignValidator(ITranslate translate)
	{
		base.RuleFor((CampaignParamDto c) => c.Discounts).NotEmpty().WithMessage(translate.GetValue("تنظیمات مربوط به تخفیف وارد نشده"));
		base.RuleFor((CampaignParamDto c) => c).CustomAsync(async delegate (CampaignParamDto command, ValidationContext<CampaignParamDto> context, CancellationToken token)
		{
			// The else-if reports at most one notification failure, and a null Notification is
			// never checked for its template code.
			if (command.Notification == null)
			{
				context.AddFailure(translate.GetValue("تنظیمات مربوط به اطلاع رسانی وارد نشده"));
			}
			else if (command.Notification.TemplateCode <= 0)
			{
				context.AddFailure(translate.GetValue("نوع الگوی پیامک وارد نشده"));
			}
		});
	}
}
