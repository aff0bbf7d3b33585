/*
 * Validates a service-location parameter DTO with FluentValidation, requiring a name and reporting
 * failures with messages passed through the translation helper.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Validators;
public class ServiceLocationValidator : AbstractValidator<ServiceLocationParamDto>
{
    public ServiceLocationValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // NotEmpty rejects null, empty or whitespace-only names; a 101-character name passes it
        // but fails MaximumLength(100), and each WithMessage applies only to the rule just before
        // it.
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام محل خدمت وارد نشده است")).MaximumLength(100).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام محل خدمت بیش از حد مجاز است"));
    }
}
