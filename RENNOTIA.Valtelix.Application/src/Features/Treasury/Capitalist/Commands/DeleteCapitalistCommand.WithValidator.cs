/*
 * Defines the capitalist delete request, built from a code, and its validator. The validator
 * blocks deleting a capitalist that still has linked capital documents.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;

public class DeleteCapitalistCommand : IRequest<BaseCommandResponse>
{
    public DeleteCapitalistCommand(long code)
    {
        Code = code;
    }

    public long Code { get; set; }
}

public sealed class DeleteCapitalistCommandValidator : AbstractValidator<DeleteCapitalistCommand>
{
    public DeleteCapitalistCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code)
            .NotEmpty().WithMessage(translate.GetValue("کد تنخواه دار وارد نشده است"))
            .DependentRules(() =>
            {
                RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                {
                    var checkIsLink = await unitOfWork.CapitalDocumentRepository.HasLinkCapitalistAsync(code);
                    if (checkIsLink)
                        context.AddFailure(string.Format(translate.GetValue("کد تنخواه دار شماره {0} در سیستم دارای سند است امکان حذف وجود ندارد"), code));
                });
            });
    }
}
