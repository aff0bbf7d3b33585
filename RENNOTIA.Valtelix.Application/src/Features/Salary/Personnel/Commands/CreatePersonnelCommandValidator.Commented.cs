/*
 * Validates a create request. It first pulls in the shared PersonnelCommandValidator rules. Then,
 * for each of InsuranceNumber, EquivalentCode and PersonnelNumber that is not empty, it asks
 * PersonnelRepository whether the value already exists and adds a translated duplicate failure if
 * so. All three lookups share the one unit of work taken when the validator is built.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Extensions;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

public sealed class CreatePersonnelCommandValidator : AbstractValidator<CreatePersonnelCommand>
{
    public CreatePersonnelCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

		// Include runs the shared field rules against the same request, so length and required
		// checks are reported alongside the duplicate checks.
		Include(new PersonnelCommandValidator(unitOfWorkContext, translate));

		// Guarding each check with When means empty values never reach the repository, so only
		// supplied numbers are tested for duplicates.
		When(c => c.InsuranceNumber.IsNotEmpty(), () =>
		{
			RuleFor(c => c.InsuranceNumber)
			.CustomAsync(async (insuranceNumber, context, token) =>
			{
				if (await unitOfWork.PersonnelRepository.IsInsuranceNumberExistsAsync(insuranceNumber))
				{
					context.AddFailure(translate.GetValue("شماره بیمه تکراری است"));
				}
			});
		});

		When(c => c.EquivalentCode.IsNotEmpty(), () =>
		{
			RuleFor(c => c.EquivalentCode)
			.CustomAsync(async (equivalentCode, context, token) =>
			{
				if (await unitOfWork.PersonnelRepository.IsEquivalentCodeExistsAsync(equivalentCode))
				{
					context.AddFailure(translate.GetValue("کد معادل تکراری است"));
				}
			});
		});

		When(c => c.PersonnelNumber.IsNotEmpty(), () =>
		{
			RuleFor(c => c.PersonnelNumber)
			.CustomAsync(async (personnelNumber, context, token) =>
			{
				if (await unitOfWork.PersonnelRepository.IsPersonnelNumberExistsAsync(personnelNumber))
				{
					context.AddFailure(translate.GetValue("شماره کارمندی تکراری است"));
				}
			});
		});


	}
}
