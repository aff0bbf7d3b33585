/*
 * Defines the capitalist create request and its validator. An optional duplicate-code check
 * against the repository runs first, and then the shared CapitalistCommandValidator rules are
 * merged in.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;

public class CreateCapitalistCommand : CapitalistParamDto, IRequest<BaseCommandResponse<long>> { }

public sealed class CreateCapitalistCommandValidator : AbstractValidator<CreateCapitalistCommand>
{
    public CreateCapitalistCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The lookup runs only when Code converts to a positive number. A Code of 0 skips it,
        // while 7 triggers IsEntityExistsAsync(7) and adds a failure if that capitalist exists.
        When(c => c.Code.ToLong() > 0, () =>
        {
            RuleFor(c => c.Code)
            .CustomAsync(async (code, context, token) =>
            {
                if (await unitOfWork.CapitalistRepository.IsEntityExistsAsync(code!.Value))
                    context.AddFailure(translate.GetValue("کد تنخواه دار تکراری است"));
            });
        });

        Include(new CapitalistCommandValidator(unitOfWorkContext, translate));
    }
}
