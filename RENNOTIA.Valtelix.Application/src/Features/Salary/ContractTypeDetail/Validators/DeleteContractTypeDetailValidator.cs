/*
 * Validates the delete command for a contract type detail with a single rule on its code.
 */
namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Validators
{
    using FluentValidation;
    using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
    using RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Commands;

    public class DeleteContractTypeDetailValidator : AbstractValidator<DeleteContractTypeDetailCommand>
    {
        /// <summary>
        /// The failure message is translated once, when the validator is built, and not on each
        /// failure.
        /// </summary>
        public DeleteContractTypeDetailValidator(ITranslate translate)
        {
            // Zero and negative codes are rejected before the repository delete is called.
            RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد جزییات قرارداد وارد نشده"));
        }
    }
}
