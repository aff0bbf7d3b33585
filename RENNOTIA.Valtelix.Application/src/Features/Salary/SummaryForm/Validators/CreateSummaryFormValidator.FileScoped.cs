/*
 * Validates CreateSummaryFormCommand only through SummaryFormValidator's shared field rules and
 * adds no rules of its own.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Validators;

public class CreateSummaryFormValidator : AbstractValidator<CreateSummaryFormCommand>
{
    public CreateSummaryFormValidator(
        IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Include works here because the command derives from SummaryFormParamDto, so create and
        // update apply identical field checks.
        Include(new SummaryFormValidator(unitOfWorkContext, translate));
    }
}
