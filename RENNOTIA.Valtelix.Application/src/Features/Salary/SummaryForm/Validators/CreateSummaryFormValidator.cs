/*
 * Validates create summary form commands using the shared SummaryFormValidator rules and adds no
 * rules of its own.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Validators
{
    public class CreateSummaryFormValidator : AbstractValidator<CreateSummaryFormCommand>
    {
        public CreateSummaryFormValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // Include runs every SummaryFormValidator rule against the command, so the command has
            // to be usable as a SummaryFormParamDto.
            Include(new SummaryFormValidator(unitOfWorkContext, translate));
        }
    }
}
