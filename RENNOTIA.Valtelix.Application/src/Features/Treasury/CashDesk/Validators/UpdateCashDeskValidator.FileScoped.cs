/*
 * Validates an update-cash-desk command. It includes the CashDeskValidator rules and adds a check
 * that Code is non-zero and belongs to an existing desk.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Validators;

public class UpdateCashDeskValidator : AbstractValidator<UpdateCashDeskCommand>
{
    public UpdateCashDeskValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        Include(new CashDeskValidator(unitOfWorkContext, translate));

        // Cascade Stop keeps a zero Code from reaching the repository lookup. The included rules
        // still run independently of this rule.
        RuleFor(c => c.Code)
            .Cascade(CascadeMode.Stop)
            .NotEmpty().WithMessage(translate.GetValue("لطفا کد صندوق را وارد نمایید"))
            .CustomAsync(async (code, context, token) =>
            {
                if (!await unitOfWork.CashDeskRepository.IsEntityExistsAsync(code))
                {
                    context.AddFailure(translate.GetValue("صندوق خزانه وجود ندارد"));
                }
            });
    }

}
