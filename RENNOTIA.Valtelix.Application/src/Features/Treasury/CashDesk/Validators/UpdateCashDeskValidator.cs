/*
 * Validates cash desk updates. It applies CashDeskValidator's rules through Include and then
 * requires a non-zero code that matches an existing desk.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Validators
{
    public class UpdateCashDeskValidator : AbstractValidator<UpdateCashDeskCommand>
    {
        public UpdateCashDeskValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // CashDeskValidator receives the unit-of-work context as well as the translator.
            Include(new CashDeskValidator(unitOfWorkContext, translate));
            // Cascade Stop means a code of 0 fails NotEmpty and skips the existence lookup.
            RuleFor(c => c.Code).Cascade(CascadeMode.Stop).NotEmpty().WithMessage(translate.GetValue("لطفا کد صندوق را وارد نمایید")).CustomAsync(async (code, context, token) =>
            {
                if (!await unitOfWork.CashDeskRepository.IsEntityExistsAsync(code))
                {
                    context.AddFailure(translate.GetValue("صندوق خزانه وجود ندارد"));
                }
            });
        }
    }

}
