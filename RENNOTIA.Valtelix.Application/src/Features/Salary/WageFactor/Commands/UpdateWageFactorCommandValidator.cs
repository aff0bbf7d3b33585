/*
 * Declares the validator for UpdateWageFactorCommand; its constructor registers no rules, so any
 * command it validates passes with no failures.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Segment;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Commands;

public sealed class UpdateWageFactorCommandValidator : AbstractValidator<UpdateWageFactorCommand>
{
    public UpdateWageFactorCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {

    }
}
