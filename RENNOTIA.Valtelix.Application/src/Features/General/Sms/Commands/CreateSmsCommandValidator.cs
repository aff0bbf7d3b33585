/*
 * Validates CreateSmsCommand with two synchronous rules: the mobile number and the message text
 * must both be non-empty, and each rule fails with its own translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using FluentValidation;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.General.Sms.Commands;

public sealed class CreateSmsCommandValidator : AbstractValidator<CreateSmsCommand>
{
    public CreateSmsCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var work = unitOfWorkContext.GetUnitOfWork();

        // MobileNo is checked as a whole, so an empty or
        // missing mobile number fails this rule.
        RuleFor(c => c.MobileNo).NotEmpty()
            .WithMessage(translate.GetValue("شماره موبایل مخاطبین وارد نشده"));

        // If Message is a string, NotEmpty also rejects text made only of whitespace.
        RuleFor(c => c.Message).NotEmpty().WithMessage(translate.GetValue("متن پیام وارد نشده است"));
    }
}
