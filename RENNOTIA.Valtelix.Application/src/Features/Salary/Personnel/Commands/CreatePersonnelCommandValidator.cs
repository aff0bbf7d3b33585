/*
 * Validates a create request in two layers. It first includes the shared field rules of
 * PersonnelCommandValidator, then adds uniqueness checks for the insurance number, equivalent code
 * and personnel number. Each check is wrapped in When, so it queries the repository only when
 * IsNotEmpty holds for that value, and it adds one translated failure if the value already exists.
 * The unit of work is taken once in the constructor and captured by all three async rules.
 */
using FluentValidation;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

public sealed class CreatePersonnelCommandValidator : AbstractValidator<CreatePersonnelCommand>
{
    public CreatePersonnelCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Include merges the shared length and required-field rules into this validator, so their
        // failures are reported together with any duplicate-value failures.
        Include(new PersonnelCommandValidator(unitOfWorkContext, translate));

        // Each check adds its failure to its own property, so a request with all three values
        // duplicated gets three messages.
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
