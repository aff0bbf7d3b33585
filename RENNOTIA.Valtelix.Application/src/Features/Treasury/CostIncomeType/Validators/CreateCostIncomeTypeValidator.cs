/*
 * Checks a new cost/income type before it is created: a positive Id must not already exist, and
 * the shared CostIncomeTypeValidator rules are added.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CostIncome.Commands;
using System;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Validators
{
    public class CreateCostIncomeTypeValidator : AbstractValidator<CreateCostIncomeTypeCommand>
    {
        public CreateCostIncomeTypeValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();          

            // An Id that ToLong reads as zero or negative skips the duplicate query entirely.
            When(c=>c.Id.ToLong()>0,()=>
            {
                RuleFor(c=>c.Id)
                .CustomAsync(async (id, context, token) =>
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
}
