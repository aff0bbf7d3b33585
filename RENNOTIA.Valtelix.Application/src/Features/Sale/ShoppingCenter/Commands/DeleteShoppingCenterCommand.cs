/*
 * Validates deletion of a shopping center. The code must first be positive. Only then do the async
 * checks run against the unit of work: the center must exist, and no invoice may be linked to it.
 * The two checks run independently, and each adds its own failure.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Commands
{
    public class DeleteShoppingCenterCommand : IRequest<BaseCommandResponse<bool>>
    {
        public short Code { get; set; }
    }

    public sealed class DeleteShoppingCenterCommandValidator : AbstractValidator<DeleteShoppingCenterCommand>
    {
        public DeleteShoppingCenterCommandValidator(
            IUnitOfWorkContext unitOfWorkContext, ITranslate translate
            )
        {
            // The unit of work is fetched once, when the validator is constructed, and the async
            // rule below captures it.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.Code)
                .GreaterThan(0.ToShort())
                .WithMessage(translate.GetValue("کد مرکز خرید و فروش وارد نشده است"))
                .DependentRules(() =>
                {
                    RuleFor(c => c.Code)
                        .CustomAsync(async (code, context, token) =>
                        {
                            if (!await unitOfWork.ShoppingCenterRepository.IsEntityExistsAsync(code))
                            {
                                context.AddFailure(translate.GetValue("مرکز خرید و فروش وجود ندارد"));
                            }

                            // This check still runs when the existence check has already failed,
                            // since neither one returns early.
                            if (await unitOfWork.InvoiceRepository.HasLinkShoppingCenterAsync(code))
                            {
                                context.AddFailure(string.Format(translate.Format_ShoppingCenterCode_HasDocument_DeleteImpossible, code));
                            }
                        });
                });
        }
    }
}
