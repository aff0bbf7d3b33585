/*
 * Guards deletion of a cost/income type. Code must be non-empty, and only then does an
 * asynchronous rule confirm that the record exists for that Code and Type and that no treasury
 * document links to the Code.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CostIncome.Commands;
using System;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Validators
{
    public class DeleteCostIncomeTypeValidator : AbstractValidator<DeleteCostIncomeTypeCommand>
    {
        public DeleteCostIncomeTypeValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // For a long, NotEmpty fails on 0, and DependentRules keeps the database checks from
            // running for such a Code.
            RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد درست وارد نشده است"))
                .DependentRules(() =>
                {
                    RuleFor(c => c)
                    .CustomAsync(async (c, context, token) =>
                    {                        
                        // Both checks run even if the first one fails, so a missing record and a
                        // linked one can each add a failure in one pass. The link check uses the
                        // Code alone, not the Type.
                        if (!await unitOfWork.CostIncomeTypeRepository.IsEntityExistsAsync(c.Code, c.Type))
                        {
                            context.AddFailure(translate.GetValue("درامد یا هزینه وجود ندارد"));
                        }

                        if (await unitOfWork.TreasuryDocumentRepository.HasLinkCostIncomeAsync(c.Code))
                        {
                            context.AddFailure(translate.GetValue("نوع درامد/هزینه در ثبت درامد/هزینه استفاده شده است. امکان حذف وجود ندارد"));
                        }


                    });
                });
        }
    }
}
