/*
 * Validates an UpdateDocumentCommand before it is handled. Every command needs a non-empty
 * CurrentNumber, a CurrentState that is a defined DocumentState value, and a FiscalYear equal to
 * the logged-in user's current year. Commands in Temp or Certain state must also balance and hold
 * at least two items. Messages are translated once, when the validator is built, and all failing
 * rules are reported together.
 */
using System.Linq;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators;
using RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting.DocumentAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

public sealed class UpdateDocumentCommandValidator : AbstractValidator<UpdateDocumentCommand>
{
    public UpdateDocumentCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
        ITokenHelper tokenHelper)
    {
        RuleFor(c => c.CurrentNumber)
            .NotEmpty()
            .WithMessage(translate.GetValue("شماره فعلی سند وارد نشده است"));

        RuleFor(c => c.CurrentState)
            .IsInEnum()
            .WithMessage(translate.GetValue("وضعیت فعلی سند نامعتبر است"));

        RuleFor(c => c)
            .Custom((command, context) =>
            {
                // The year comes from the login token, so a command for any other fiscal year
                // fails even when every other field is valid.
                if (command.FiscalYear != tokenHelper.LoginInfo.CurrentYear.ToShort())
                {
                    context.AddFailure(
                        translate.GetValue("امکان ویرایش سند در سالی به جز سال مالی جاری وجود ندارد"));
                }
            });

        // Documents in any other state, such as Note, skip the balance and item-count checks.
        When(c => c.CurrentState is DocumentState.Temp or DocumentState.Certain,
            () =>
            {
                RuleFor(c => c)
                    .Custom((command, context) =>
                    {
                        // Items?. yields null when Items is null, and ?? 0 turns that into zero,
                        // so a missing list passes the balance check and is caught by the count
                        // check below. Example: debits 100 and 50 against a credit of 150 pass.
                        var debitsValue = command.Items?.Sum(x => (decimal?)x.Debit) ?? 0;
                        var creditValue = command.Items?.Sum(x => (decimal?)x.Credit) ?? 0;

                        if (debitsValue != creditValue)
                        {
                            context.AddFailure(
                                string.Format(translate.GetValue("سند حسابداری شماره {0}: سند تراز نمی باشد"),
                                    command.Number));
                        }

                        // Both failures can be added in one run, and a single item with zero debit
                        // and credit is balanced yet still fails here.
                        if (command.Items == null || command.Items.Count() < 2)
                        {
                            context.AddFailure(string.Format(
                                translate.GetValue("سند حسابداری شماره {0}: سند باید حداقل شامل دو آرتیکل باشد"),
                                command.Number));
                        }
                    });
            });
    }
}
