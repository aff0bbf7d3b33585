/*
 * Checks an edit. A non-empty Code gates asynchronous checks that the record exists for its Code
 * and Type and that a positive Id is not a duplicate. The shared CostIncomeTypeValidator rules are
 * added regardless of the Code rule.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CostIncome.Commands;
using System;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Validators
{
    public class UpdateCostIncomeTypeValidator : AbstractValidator<UpdateCostIncomeTypeCommand>
    {
        public UpdateCostIncomeTypeValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد درست وارد نشده است"))
                .DependentRules(() =>
                {
                    RuleFor(c => c)
                    .CustomAsync(async (c, context, token) =>
                    {
                        if (!await unitOfWork.CostIncomeTypeRepository.IsEntityExistsAsync(c.Code, c.Type))
                        {
                            context.AddFailure(translate.GetValue("درامد یا هزینه وجود ندارد"));
                        }

                        // The && skips the repository call for a non-positive Id. Unlike the
                        // create check, the record's own Code is passed along with the Id.
                        if (c.Id.ToLong() > 0 && await unitOfWork.CostIncomeTypeRepository.IsIdExists(c.Id, c.Code))
                        {
                            context.AddFailure(translate.GetValue("شناسه تکراری است"));
                        }
                    });
                });

            // This sits outside DependentRules, so the shared rules run even when Code is 0.
            Include(new CostIncomeTypeValidator(translate));
        }
    }
}
