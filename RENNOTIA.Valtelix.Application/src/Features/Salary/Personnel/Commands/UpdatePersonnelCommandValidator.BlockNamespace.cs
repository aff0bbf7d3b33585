/*
 * Validates a personnel update by adding the shared personnel rules and then, for each of
 * insurance number, equivalent code and personnel number that is filled in, asking the personnel
 * repository whether that value already exists under the command's correspondent code. Each match
 * adds its own translated failure, so several duplicates give several messages.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands
{
    public sealed class UpdatePersonnelCommandValidator : AbstractValidator<UpdatePersonnelCommand>
    {
        public UpdatePersonnelCommandValidator(IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate)
        {
            // One unit of work is fetched here and captured by all three async rules, so they
            // share its repository.
            var UnitOfWork = unitOfWorkContext.GetUnitOfWork();

            Include(new PersonnelCommandValidator(unitOfWorkContext, translate));

            // Values that fail IsNotEmpty skip the repository lookup, so they never report a
            // duplicate.
            When(c => c.InsuranceNumber.IsNotEmpty(), () =>
            {
                // The rule targets the whole command because the lookup needs both the checked
                // value and CorrespondentCode.
                RuleFor(c => c)
                    .CustomAsync(async (command, context, token) =>
                    {
                        var isExists = await UnitOfWork.PersonnelRepository.IsInsuranceNumberExistsAsync(command.InsuranceNumber, command.CorrespondentCode);
                        if (isExists) context.AddFailure(translate.GetValue("شماره بیمه تکراری است"));
                    });
            });

            When(c => c.EquivalentCode.IsNotEmpty(), () =>
            {
                RuleFor(c => c)
                    .CustomAsync(async (command, context, token) =>
                    {
                        var isExists = await UnitOfWork.PersonnelRepository.IsEquivalentCodeExistsAsync(command.EquivalentCode, command.CorrespondentCode);
                        if (isExists) context.AddFailure(translate.GetValue("کد معادل تکراری است"));
                    });
            });

            When(c => c.PersonnelNumber.IsNotEmpty(), () =>
            {
                RuleFor(c => c)
                    .CustomAsync(async (command, context, token) =>
                    {
                        var isExists = await UnitOfWork.PersonnelRepository.IsPersonnelNumberExistsAsync(command.PersonnelNumber, command.CorrespondentCode);
                        if (isExists) context.AddFailure(translate.GetValue("شماره کارمندی تکراری است"));
                    });
            });
        }
    }
}
