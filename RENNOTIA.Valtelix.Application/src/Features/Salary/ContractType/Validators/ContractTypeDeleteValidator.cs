/*
 * Blocks deleting a contract type that is still referenced. Code must be above 0, and only then
 * are wage rulings and contract type details checked for links to that code.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.ContractType.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractType.Validators;

public class ContractTypeDeleteValidator : AbstractValidator<DeleteContractTypeCommand>
{
    public ContractTypeDeleteValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // DependentRules runs the two link lookups only when the GreaterThan check passes. A Code
        // of 0 therefore yields just the missing-code message and makes no repository calls.
        RuleFor(c => c.Code).Cascade(CascadeMode.Stop)
            .GreaterThan(0).WithMessage(translate.GetValue("کد نوع قرارداد وارد نشده است")).DependentRules(() =>
        {
            RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
            {
                if (await unitOfWork.WageRulingRepository.HasLinkContractTypeAsync(code))
                {
                    context.AddFailure(translate.GetValue("برای نوع قرارداد حکم حقوق ثبت شده امکان حذف وجود ندارد"));
                }
                // This second lookup runs even when the first has already added a failure, so a
                // code linked to both adds two failures.
                if (await unitOfWork.ContractTypeDetailRepository.HasLinkContractTypeAsync(code))
                {
                    context.AddFailure(translate.GetValue("برای نوع قرارداد جزییات ثبت شده امکان حذف وجود ندارد"));
                }
            });
        });
    }
}
