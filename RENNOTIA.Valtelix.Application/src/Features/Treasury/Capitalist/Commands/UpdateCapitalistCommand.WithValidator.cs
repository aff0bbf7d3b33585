/*
 * Defines the capitalist update request and its validator. The constructor writes the given code
 * into the DTO's Code. The code must be non-empty and belong to an existing capitalist, and the
 * shared field rules also apply.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;

public class UpdateCapitalistCommand : CapitalistParamDto, IRequest<BaseCommandResponse>
{
    public UpdateCapitalistCommand(long code)
    {
        Code = code;
    }
}

public sealed class UpdateCapitalistCommandValidator : AbstractValidator<UpdateCapitalistCommand>
{
    public UpdateCapitalistCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code)
            .NotEmpty().WithMessage(translate.GetValue("کد تنخواه دار وارد نشده است"))
            .DependentRules(() =>
            {
                RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                {
                    if (!await unitOfWork.CapitalistRepository.IsEntityExistsAsync(code))
                        context.AddFailure(translate.GetValue("تنخواه دار وجود ندارد"));
                });
            });

        // The included rules run whatever the Code result is, so an update with Code 0 can return
        // the missing-code message together with field errors.
        Include(new CapitalistCommandValidator(unitOfWorkContext, translate));
    }
}
