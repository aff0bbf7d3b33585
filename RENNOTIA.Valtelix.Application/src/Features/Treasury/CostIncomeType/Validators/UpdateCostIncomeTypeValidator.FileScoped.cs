/*
 * Validates an update command. It needs a non-empty Code that exists for the given Type, and a
 * positive Id that no other record holds. The shared Name rules are added through Include.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CostIncome.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Validators;

public class UpdateCostIncomeTypeValidator : AbstractValidator<UpdateCostIncomeTypeCommand>
{
    public UpdateCostIncomeTypeValidator(IUnitOfWorkContext unitOfWorkContext,ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        
        
        // NotEmpty rejects a zero Code. The async checks below run only after this rule passes.
        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد درست وارد نشده است"))
        .DependentRules(() =>
            RuleFor(c => c).CustomAsync(async (c, context, token) =>
            {
                if (!await unitOfWork.CostIncomeTypeRepository.IsEntityExistsAsync(c.Code,c.Type))
                {
                    context.AddFailure(translate.GetValue("درامد یا هزینه وجود ندارد"));
                }

                // Only an Id that ToLong(-1) turns into a positive number is checked. The record's
                // own Code is passed with it, unlike the create validator, which checks the Id
                // alone.
                if (c.Id.ToLong(-1) > 0)
                {
                    
                    if (await unitOfWork.CostIncomeTypeRepository.IsIdExists(c.Id,c.Code))
                    {
                        context.AddFailure(translate.GetValue("شناسه تکراری است"));
                    }
                }

            })
            );
        
        Include(new CostIncomeTypeValidator(translate));
    }
}
