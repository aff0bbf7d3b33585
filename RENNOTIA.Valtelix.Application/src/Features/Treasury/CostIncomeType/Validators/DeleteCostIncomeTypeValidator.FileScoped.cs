/*
 * Validates a delete command. It requires a non-empty Code and then checks two things: that the
 * record exists for that Code and Type, and that no treasury document links to it.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CostIncome.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Validators;

public class DeleteCostIncomeTypeValidator : AbstractValidator<DeleteCostIncomeTypeCommand>
{
    public DeleteCostIncomeTypeValidator(IUnitOfWorkContext unitOfWorkContext,ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        
        // NotEmpty on a long rejects zero. DependentRules keeps the repository checks from running
        // unless the Code rule passed.
        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد درست وارد نشده است"))
        .DependentRules(() =>
            RuleFor(c => c).CustomAsync(async (c, context, token) =>
            {
                if (!await unitOfWork.CostIncomeTypeRepository.IsEntityExistsAsync(c.Code,c.Type))
                {
                    context.AddFailure(translate.GetValue("درامد یا هزینه وجود ندارد"));
                }

                // This check runs even when the existence check above has failed, so both failures
                // can be reported. It looks up links by Code only, without Type.
                if (await unitOfWork.TreasuryDocumentRepository.HasLinkCostIncomeAsync(c.Code))
                {
                    context.AddFailure(translate.GetValue("نوع درامد/هزینه در ثبت درامد/هزینه استفاده شده است. امکان حذف وجود ندارد"));
                }
                
            })
            );
    }
}
