/*
 * Validates a wage receipt creation with three ordered asynchronous checks on the whole command.
 * It tests the month's receipt count against the user's limit, then the ruling's existence, then a
 * valid contract for that month and ruling, and a failure in either of the first two ends the
 * rule.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Validators;

public class CreateWageReceiptValidator : AbstractValidator<CreateWageReceiptCommand>
{
    public CreateWageReceiptValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        // The unit of work is resolved once, when the validator is built, and is captured by the
        // rule's closure.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c)
            .CustomAsync(async (c, context, token) =>
            {
                // Rejects the command once the count for YearMonth reaches HgCountLimit. With a
                // limit of 50, a month that already holds 50 receipts fails, while one holding 49
                // passes.
                if (await unitOfWork.WageReceiptRepository.GetCountAsync(c.YearMonth) >= tokenHelper.LoginInfo.HgCountLimit)
                {
                    context.AddFailure(translate.MaxSalaryWageCountLimit);
                    return;
                }

                var wageRuling = await unitOfWork.WageRulingRepository.GetAsync(c.WageRulingCode);
                if (wageRuling is null)
                {
                    context.AddFailure(translate.GetValue("حکم وجود ندارد"));
                    return;
                }

                var validEntityExists = await unitOfWork.ContractTypeDetailRepository.IsValidEntityExistsAsync(c.YearMonth, c.WageRulingCode);
                if (!validEntityExists)
                {
                    context.AddFailure(string.Format(translate.NotValidContract, wageRuling.PersonnelName));
                }
            });
    }
}
