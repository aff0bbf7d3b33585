using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Commands;
#region Validation
/// <summary>
/// Validator for the <see cref="UpdatePersonnelPerformanceCommand"/>.
/// Ensures that all required fields are present, valid, and conform to business rules before updating.
/// </summary>
public sealed class UpdatePersonnelPerformanceCommandValidator : AbstractValidator<UpdatePersonnelPerformanceCommand>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UpdatePersonnelPerformanceCommandValidator"/> class.
    /// Defines validation rules for updating an existing personnel performance in the Valtelix application,
    /// including required fields, uniqueness checks, and format validation.
    /// </summary>
    /// <param name="unitOfWorkContext">
    /// The unit of work context used to access the underlying repository and database operations.
    /// </param>
    /// <param name="translate">
    /// The translation service used to localize validation error messages.
    /// </param>
    public UpdatePersonnelPerformanceCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // Fetched once when the validator is built and captured by the async rule, so every run of
        // this validator instance uses the same unit of work.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // A code of zero or less fails, so an update always carries a positive code.
        RuleFor(c => c.Code)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد کارکرد وارد نشده است"));

        // With CascadeMode.Stop, the duplicate lookup runs only after the shared rules pass, so
        // invalid input never reaches the database.
        RuleFor(c => c)
            .Cascade(CascadeMode.Stop)
            .SetValidator(new PersonnelPerformanceCommandValidator(translate))
            .CustomAsync(async (command, context, token) =>
        {

            // The duplicate key is personnel, workshop, year-month, type and treaty row, and the
            // record's own Code is passed along with them.
            if (await unitOfWork.PersonnelPerformanceRepository.IsPerformanceExists(command.PersonnelCode, command.WorkshopCode, command.YearMonth, command.Type, command.Code, command.TreatyRowCode))
            {
                context.AddFailure(translate.GetValue("این کارکرد قبلا ثبت شده است"));
            }
        });
    }
}
#endregion
