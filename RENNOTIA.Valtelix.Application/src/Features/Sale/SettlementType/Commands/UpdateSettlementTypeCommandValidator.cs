/*
 * Validates UpdateSettlementTypeCommand: Code must be set, then every shared settlement type field
 * rule applies.
 */
using FluentValidation;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Commands;
public sealed class UpdateSettlementTypeCommandValidator : AbstractValidator<UpdateSettlementTypeCommand>
{
    public UpdateSettlementTypeCommandValidator(IUnitOfWorkContext unitOfWorkContext,ITranslate translate)
    {
        // NotEmpty on a long rejects only the default 0; it is not a greater-than-zero check.
        RuleFor(c => c.Code)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد نوع تسویه وارد نشده است"));
        Include(new SettlementTypeCommandValidator(unitOfWorkContext,translate));
    }
}
