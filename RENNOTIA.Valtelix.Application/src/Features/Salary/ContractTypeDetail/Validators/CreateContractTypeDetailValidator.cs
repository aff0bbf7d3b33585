/*
 * Checks a new contract type detail. An async rule asks the contract type detail repository
 * whether the StartYearMonth to EndYearMonth interval is valid for the contract type, and fails
 * with the duplicate year-month message when it is not. The shared ContractTypeDetailValidator
 * rules are included as well.
 */
namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Validators
{
    using FluentValidation;
    using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Commands;
    using System.Linq;

    public class CreateContractTypeDetailValidator : AbstractValidator<CreateContractTypeDetailCommand>
    {
        public CreateContractTypeDetailValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            // The unit of work is taken once here and is captured by the async rule below.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c).CustomAsync(async (c, context, token) =>
            {
                var result = await unitOfWork.ContractTypeDetailRepository.IsValidIntervalAsync(c.ContractTypeCode,
                    c.StartYearMonth, c.EndYearMonth
                );

                if (!result)
                {
                    context.AddFailure(translate.InsurRateDuplicateYearMonth);
                }
            });

            // Include is used to add a validator for a property or part of the model.
            Include(new ContractTypeDetailValidator(translate));
        }
    }
}
