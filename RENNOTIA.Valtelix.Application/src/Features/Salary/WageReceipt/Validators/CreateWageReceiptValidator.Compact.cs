/*
 * Validates a CreateWageReceiptCommand with one async rule over the whole command. In order, it
 * checks the per-month receipt count limit, checks that the wage ruling exists, and checks that a
 * valid contract covers the ruling in that year-month.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Validators;

public class CreateWageReceiptValidator:AbstractValidator<CreateWageReceiptCommand>
{
    public CreateWageReceiptValidator(IUnitOfWorkContext unitOfWorkContext,ITranslate translate,ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c=>c).CustomAsync(async(c,context,token)=>
        {
            
            // Fails once the count for the year-month reaches HgCountLimit from the login info.
            // For example, with a limit of 100 and 100 existing receipts, the next one is refused.
            // The early return skips the ruling and contract lookups.
            if (await unitOfWork.WageReceiptRepository.GetCountAsync(c.YearMonth) >=tokenHelper.LoginInfo.HgCountLimit)
            {
                context.AddFailure(translate.MaxSalaryWageCountLimit);
                return;
            }

            var wageRulings = await unitOfWork.WageRulingRepository.GetAsync(c.WageRulingCode);
            if (wageRulings==null)
            {
                context.AddFailure(translate.GetValue("حکم وجود ندارد"));
                return;
            }
            // Runs only after the ruling was found, since the failure message needs its
            // PersonnelName.
            var isValidContract=await unitOfWork.ContractTypeDetailRepository.IsValidEntityExistsAsync(c.YearMonth,c.WageRulingCode);
            if (!isValidContract)
            {
                context.AddFailure(string.Format(translate.NotValidContract,wageRulings.PersonnelName));
            }

        });
    }

}
