/*
 * Guards cash desk deletion. The code must be non-zero, must match an existing desk, and must not
 * be referenced by any treasury document.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Validators
{
    public class DeleteCashDeskValidator : AbstractValidator<DeleteCashDeskCommand>
    {
        public DeleteCashDeskValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // Cascade Stop means a code of 0 reports only the NotEmpty failure and makes no
            // repository calls. Inside CustomAsync, the existence check and the document-link
            // check both run, and each can add its own failure.
            RuleFor(c => c.Code).Cascade(CascadeMode.Stop).NotEmpty().WithMessage(translate.GetValue("لطفا کد صندوق را وارد نمایید")).CustomAsync(async (code, context, token) =>
            {
                if (!await unitOfWork.CashDeskRepository.IsEntityExistsAsync(code))
                {
                    context.AddFailure(translate.GetValue("صندوق خزانه وجود ندارد"));
                }

                if (await unitOfWork.TreasuryDocumentRepository.HasLinkCashDeskAsync(code))
                {
                    context.AddFailure(translate.GetValue("برای این صندوق سند دریافت پرداخت صادر شده، امکان حذف وجود ندارد"));
                }
            });
        }
    }

}
