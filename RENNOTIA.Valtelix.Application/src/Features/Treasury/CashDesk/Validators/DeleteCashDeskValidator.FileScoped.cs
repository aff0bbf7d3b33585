/*
 * Validates a delete-cash-desk command. Code must be non-zero, a desk with that code must exist,
 * and no treasury document may be linked to it.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Validators;

public class DeleteCashDeskValidator : AbstractValidator<DeleteCashDeskCommand>
{
    public DeleteCashDeskValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Cascade Stop skips the database checks when NotEmpty fails, which for a long means Code
        // is 0.
        RuleFor(c => c.Code)
           .Cascade(CascadeMode.Stop)
           .NotEmpty().WithMessage(translate.GetValue("لطفا کد صندوق را وارد نمایید"))
           .CustomAsync(async (code, context, token) =>
           {
               if (!await unitOfWork.CashDeskRepository.IsEntityExistsAsync(code))
                   context.AddFailure(translate.GetValue("صندوق خزانه وجود ندارد"));
               // This check runs even when the existence check above has already added a failure,
               // so both messages can be reported together.
               if (await unitOfWork.TreasuryDocumentRepository.HasLinkCashDeskAsync(code))
                   context.AddFailure(translate.GetValue("برای این صندوق سند دریافت پرداخت صادر شده، امکان حذف وجود ندارد"));
           });
    }
}
