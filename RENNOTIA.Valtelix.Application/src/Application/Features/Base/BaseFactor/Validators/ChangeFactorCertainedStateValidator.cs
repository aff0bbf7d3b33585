/*
 * Checks a request to change the certained state of a set of factors. Serials must be non-empty in
 * every case. When IsCertained is false, one async rule asks the factor repository, for the
 * current fiscal year, which of those serials are registered or sent in the taxpayer system and
 * how many are confirmed, and reports each problem found.
 */
using Application.Contracts.IHelpers;
using Application.Contracts.IRepositories;
using Application.Features.Base.BaseFactor.Commands;
using Application.Features.Base.BaseFactor.Queries;
using FluentValidation;
using Utils;

namespace Application.Features.Base.BaseFactor.Validators;

public class ChangeFactorCertainedStateValidator : AbstractValidator<ChangeFactorCertainedStateCommand>
{
    public ChangeFactorCertainedStateValidator(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // The fiscal year is read from the login token once, when the validator is built, and
        // every rule of this instance uses that value.
        var currentFiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();

        RuleFor(c => c.Serials)
            .NotEmpty()
            .WithMessage(translate.NoDocumentSelectedForOperation);

        // The repository checks run only when IsCertained is false. Setting it to true checks only
        // that Serials is non-empty.
        When(c => c.IsCertained.Not(), () =>
        {
            RuleFor(c => c)
                .CustomAsync(async (command, context, token) =>
                {
                    // The three checks do not return early, so a single validation can report all
                    // three failures together.
                    var registeredItems = await unitOfWork.BaseFactorRepository
                        .GetTaxPayersRegisteredSerialsAsync(currentFiscalYear, command.Serials);

                    if (registeredItems.Any())
                    {
                        // The matching serials are joined with commas into the {0} placeholder.
                        // For example, serials 12 and 15 become "12,15".
                        context.AddFailure(string.Format(translate.GetValue("سریال فاکتورهای {0} در سامانه مودیان ثبت شده اند امکان بازگشت از قطعی وجود ندارد"),
                        registeredItems.Join(",")));
                    }

                    var sentSerials = await unitOfWork.BaseFactorRepository
                        .GetTaxPayersSentSerialsAsync(currentFiscalYear, command.Serials);

                    if (sentSerials.Any())
                    {
                        context.AddFailure(string.Format(translate.GetValue("سریال فاکتورهای {0} به سامانه مودیان ارسال شده اند امکان بازگشت از قطعی وجود ندارد"),
                                               sentSerials.Join(",")));
                    }

                    // Only the count is reported, not the serials. For example, a count of 3 is
                    // formatted into the translated message.
                    var confirmedCount = await unitOfWork.BaseFactorRepository.GetConfirmedCountAsync(currentFiscalYear, null, true, command.Serials);

                    if (confirmedCount > 0)
                    {
                        context.AddFailure(string.Format(translate.Format_NumberOf_DocumentIsRialControle_ReturnOperationImpossible, confirmedCount));
                    }

                });
        });
    }
}
