/*
 * Blocks deletion of a subsidiary account while its code is still referenced elsewhere. The code
 * must be positive, and then each repository is asked in turn whether it links to that code:
 * treasury documents, accounting documents, cost and income types, cash desks, bank accounts, and
 * finally subsidiary floating records. The first link found fails validation with its own
 * formatted message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;

public sealed class DeleteSubsidiaryAccountCommandValidator : AbstractValidator<DeleteSubsidiaryAccountCommand>
{
    public DeleteSubsidiaryAccountCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // One unit of work is fetched when the validator is built and is captured by every async
        // rule below, so all checks query through the same instance.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(s => s.Code)
            .Cascade(CascadeMode.Stop)
            .GreaterThan(0).WithMessage(translate.GetValue("کد معین نامعتبر است"))
            .MustAsync(async (code, token) => !await unitOfWork.TreasuryDocumentRepository
                .HasLinkSubsidiaryAccountAsync(code))
            .WithMessage(s => string.Format(translate.GetValue("معین {0} دارای گردش در اسناد خزانه می باشد، امکان حذف وجود ندارد"), s.Code))
            .MustAsync(async (code, token) => !await unitOfWork.DocumentRepository
                .HasLinkSubsidiaryAccountAsync(code))
            .WithMessage(s => string.Format(translate.GetValue("معین {0} دارای گردش در اسناد حسابداری می باشد، امکان حذف وجود ندارد"), s.Code))
            .MustAsync(async (code, token) => !await unitOfWork.CostIncomeTypeRepository
                .HasLinkSubsidiaryAccountAsync(code))
            .WithMessage(s => string.Format(translate.GetValue("معین {0} دارای حساب در انواع هزینه یا درآمد می باشد، امکان حذف وجود ندارد"), s.Code))
            .MustAsync(async (code, token) => !await unitOfWork.CashDeskRepository
                .HasLinkSubsidiaryAccountAsync(code))
            .WithMessage(s => string.Format(translate.GetValue("معین {0} در تعریف صندوق خزانه استفاده شده، امکان حذف وجود ندارد"), s.Code))
            .MustAsync(async (code, token) => !await unitOfWork.BankAccountRepository
                .HasLinkSubsidiaryAccountAsync(code))
            .WithMessage(s => string.Format(translate.GetValue("معین {0} در تعریف حساب بانکی استفاده شده، امکان حذف وجود ندارد"), s.Code))
            .MustAsync(async (code, token) => !await unitOfWork.SubsidiaryFloatingRepository
                .IsExistsAsync(code))
            .WithMessage(s => string.Format(translate.GetValue("گروه تفصیل {0} دارای ارتباط با معین می باشد، امکان حذف وجود ندارد"), s.Code));

    }
}
