/*
 * Validates a create command. The Id is checked for duplicates only when it converts to a positive
 * number, and the shared Name rules are added through Include.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CostIncome.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Validators;

public class CreateCostIncomeTypeValidator : AbstractValidator<CreateCostIncomeTypeCommand>
{
    public CreateCostIncomeTypeValidator(IUnitOfWorkContext unitOfWorkContext,ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        
        // An Id that ToLong(-1) turns into zero or less is not checked at all. The repository from
        // the constructor is captured by the async rule and used each time the rule runs.
        When(c => c.Id.ToLong(-1) > 0, () =>
        {
            RuleFor(c => c.Id).CustomAsync(async ( id, context, token) =>
            {
                if (await unitOfWork.CostIncomeTypeRepository.IsIdExists(id))
                {
                    context.AddFailure(translate.GetValue("شناسه تکراری است"));
                }
            });
        });
        
        Include(new CostIncomeTypeValidator(translate));
    }
}
