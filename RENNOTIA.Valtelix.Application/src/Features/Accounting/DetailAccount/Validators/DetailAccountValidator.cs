/*
 * Holds the name and currency checks shared by detail-account parameters. The name must be present
 * and at most 500 characters. The currency type code must be present and must exist in the
 * currency-type repository. The update validator also applies these checks through Include.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Validators
{
    public class DetailAccountValidator : AbstractValidator<DetailAccountParamDto>
    {
        public DetailAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            RuleFor(c => c.Name)
                .NotEmpty().WithMessage(translate.GetValue("نام حساب تفصیل وارد نشده"))
                .MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام حساب تفصیل بیش از حد مجاز است"));
            // Unlike the code rule in the delete validator, this rule does not set
            // CascadeMode.Stop. Its existence check is written without any guard for an empty
            // code.
            RuleFor(c => c.CurrencyTypeCode)
                .NotEmpty().WithMessage(translate.GetValue("کد نوع ارز پیش فرض وارد نشده"))
                .CustomAsync( async (currencyTypeCode, context, token) =>
                {
                    if (!await unitOfWork.CurrencyTypeRepository.IsEntityExistsAsync(currencyTypeCode))
                    {
                        context.AddFailure(translate.GetValue("کد نوع ارز پیش فرض معتبر نیست"));
                    }
                });
            
        }
    }
}
