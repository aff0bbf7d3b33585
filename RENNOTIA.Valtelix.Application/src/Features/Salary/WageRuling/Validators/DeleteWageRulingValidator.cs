/*
 * Checks a wage ruling deletion request. The Code must be greater than zero. Only then is
 * WageReceiptRepository asked whether any wage receipt is linked to that ruling, and a link blocks
 * the delete with a translated failure.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Validators
{
    public class DeleteWageRulingValidator : AbstractValidator<DeleteWageRulingCommand>
    {
        public DeleteWageRulingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // CascadeMode.Stop ends this chain at the first failing step, so a Code of 0 or less
            // never reaches the database lookup in CustomAsync.
            RuleFor(c => c.Code).Cascade(CascadeMode.Stop).GreaterThan(0)
                .WithMessage(translate.GetValue("کد حکم وارد نشده است"))
                .CustomAsync(async (code, context, token) =>
                {
                    if (await unitOfWork.WageReceiptRepository.HasLinkWageRulingAsync(code))
                    {
                        context.AddFailure(translate.GetValue("برای این حکم فیش حقوقی صادر شده امکان حذف وجود ندارد"));
                    }
                });
        }
    }
}
