/*
 * Lets a standard description be deleted only when its code is greater than zero; this is the only
 * check made.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;

public sealed class DeleteStandardDescriptionCommandValidator : AbstractValidator<DeleteStandardDescriptionCommand>
{
    public DeleteStandardDescriptionCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Zero, the default of an unset code, also fails.
        RuleFor(c => c.Code)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد شرح استاندارد وارد نشده است"));

    }

}
