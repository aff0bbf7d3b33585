/*
 * Validates an edit to a personnel performance record. The code must be above zero, and the shared
 * PersonnelPerformanceCommandValidator rules must pass. Then an async repository check rejects an
 * existing match on personnel, workshop, year-month, type and treaty row, with the command's own
 * code passed along.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Commands
{
    public sealed class UpdatePersonnelPerformanceCommandValidator : AbstractValidator<UpdatePersonnelPerformanceCommand>
    {
        public UpdatePersonnelPerformanceCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.Code)
                .GreaterThan(0)
                .WithMessage(translate.GetValue("کد کارکرد وارد نشده است"));

            // Cascade Stop ends this chain at the first failure, so the database lookup is skipped
            // when the shared rules fail. The Code rule above is a separate chain and still runs.
            RuleFor(c => c)
                .Cascade(CascadeMode.Stop)
                .SetValidator(new PersonnelPerformanceCommandValidator(translate))
                .CustomAsync(async (command, context, token) =>
                {
                    if (await unitOfWork.PersonnelPerformanceRepository.IsPerformanceExists(command.PersonnelCode,
                        command.WorkshopCode, command.YearMonth, command.Type, command.Code, command.TreatyRowCode))
                    {
                        context.AddFailure(translate.GetValue("این کارکرد قبلا ثبت شده است"));
                    }

                });
        }
    }
}
