using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Commands
{
    /// <summary>
    /// Deletes a shopping center by code; validation blocks it when the center is missing or
    /// invoices link to it.
    /// </summary>
    public class DeleteShoppingCenterCommand : IRequest<BaseCommandResponse<bool>>
    {
        public short Code { get; set; }
    }

    internal sealed class DeleteShoppingCenterCommandHandler : IRequestHandler<DeleteShoppingCenterCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public DeleteShoppingCenterCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        /// <summary>
        /// Existence and invoice-link checks are all in DeleteShoppingCenterCommandValidator, so
        /// this handler deletes without checking.
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(DeleteShoppingCenterCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            await unitOfWork.ShoppingCenterRepository.DeleteAsync(request.Code);
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = string.Format(_translate.Format_ShoppingCenter_DeleteSuccessfully, request.Code)
            };
        }
    }

    public sealed class DeleteShoppingCenterCommandValidator : AbstractValidator<DeleteShoppingCenterCommand>
    {
        public DeleteShoppingCenterCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // The database checks run only when the code is positive, sparing round trips for a
            // zero or negative code.
            RuleFor(c => c.Code)
                .GreaterThan(((short)0).ToShort()!)
                .WithMessage(translate.GetValue("کد مرکز خرید و فروش وارد نشده است"))
                .DependentRules(() =>
                {
                    // Both checks run inside one async rule, so a single request can collect both
                    // failures.
                    RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                    {
                        if (!(await unitOfWork.ShoppingCenterRepository.IsEntityExistsAsync(code)))
                        {
                            context.AddFailure(translate.GetValue("مرکز خرید و فروش وجود ندارد"));
                        }


                        // Deleting a center still referenced by invoices is refused with a message
                        // naming the code.
                        if (await unitOfWork.InvoiceRepository.HasLinkShoppingCenterAsync(code))
                        {
                            context.AddFailure(string.Format(translate.Format_ShoppingCenterCode_HasDocument_DeleteImpossible, code));
                        }
                    });

                });
        }
    }
}
