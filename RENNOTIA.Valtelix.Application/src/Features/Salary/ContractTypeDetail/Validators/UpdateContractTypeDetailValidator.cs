/*
 * Checks an edited contract type detail. Code must be above zero, and only then does an async rule
 * ask the repository whether the year-month interval is valid for the contract type, passing Code
 * as well. When it is not valid, the rule fails with the duplicate year-month message. The shared
 * ContractTypeDetailValidator rules are included too.
 */
namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Validators
{
    using FluentValidation;
    using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Commands;

    public class UpdateContractTypeDetailValidator : AbstractValidator<UpdateContractTypeDetailCommand>
    {
        public UpdateContractTypeDetailValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد جزییات قرارداد وارد نشده است"));

            // With a Code of 0 the interval check is skipped, so only the missing-code message is
            // reported and the repository is not queried.
            When(c => c.Code > 0, () =>
            {
                RuleFor(c => c).CustomAsync(async (c, context, token) =>
                {
                    var result = await unitOfWork.ContractTypeDetailRepository.IsValidIntervalAsync(c.ContractTypeCode, c.StartYearMonth, c.EndYearMonth, c.Code);

                    if (!result)
                    {
                        context.AddFailure(translate.InsurRateDuplicateYearMonth);
                    }
                });
            });

            // Include is used to add a validator for a property or part of the model.
            Include(new ContractTypeDetailValidator(translate));
        }
    }
}
