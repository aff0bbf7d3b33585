/*
 * Validates a create-reference-document command: it needs at least one document number and, when
 * the date is manual, a parseable date inside the login's fiscal-year bounds. Other date types
 * skip the date checks.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;

public sealed class CreateReferenceDocumentValidator : AbstractValidator<CreateReferenceDocumentCommand>
{
    public CreateReferenceDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        RuleFor(c => c.DocumentNumbers)
            .NotEmpty()
            .WithMessage(translate.NoDocumentSelected);

        RuleFor(c => c)
            .Custom((c, context) =>
            {

                //check document register date
                if (c.DateType == ReferenceDocumentDateType.ManualDate)
                {
                    var documentDate = c.DateLocal.GetSystemDate();
                    if (documentDate == null)
                    {
                        context.AddFailure(translate.DocumentRegistrationDateNotEnteredCorrectly);
                    }

                    // The end bound is moved to 23:59:59 of its day, so times later on the last
                    // day still pass. A null date compares false both ways, so it gets only the
                    // first failure.
                    if (documentDate < tokenHelper.LoginInfo.StartSalMali || documentDate > tokenHelper.LoginInfo.EndSalMali.Value.AddHours(23).AddMinutes(59).AddSeconds(59))
                    {
                        context.AddFailure(translate.DocumentDateNotInFiscalYear);
                    }

                }


            });


    }
}
