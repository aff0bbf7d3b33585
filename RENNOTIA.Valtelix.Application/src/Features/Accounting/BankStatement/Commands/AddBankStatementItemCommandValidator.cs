/*
 * Validates an add-rows command before it is handled. It checks that a statement code is present.
 * It refuses the whole change if any stored row from the start date on is linked to a discrepancy.
 * It replays the running balance over the incoming rows, starting from the last untouched stored
 * row. It also renumbers each row's Index as a side effect, so the handler saves the new order.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands;

public sealed class AddBankStatementItemCommandValidator : AbstractValidator<AddBankStatementItemCommand>
{
    public AddBankStatementItemCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // On a long, NotEmpty means the code must not be zero.
        RuleFor(c => c.BankStatementCode).Cascade(CascadeMode.Stop).NotEmpty().WithMessage(translate.GetValue("کد صورتحساب بانک وارد نشده است"));


        // The rule covers the whole command because its checks need the stored statement and its
        // rows.
        RuleFor(c => c).Cascade(CascadeMode.Stop).CustomAsync(async (c, context, token) =>
        {
            var bankStatement = await unitOfWork.BankStatementRepository.GetAsync(c.BankStatementCode);

            var oldItems = (await unitOfWork.BankStatementRepository.GetAllItemAsync(null, null, c.BankStatementCode)).Result.OrderBy(x => x.Index);

            // Without a local start date, the statement's own StartDate sets which rows are being
            // replaced.
            var fromDateEn = (c.StartDateLocal.IsNotEmpty()) ? c.StartDateLocal.GetSystemDate() : bankStatement.StartDate;

            if (oldItems.Any(x => x.BankDiscrepancyLinkCode != null && x.TrackingDate >= fromDateEn))
            {
                context.AddFailure(translate.GetValue("تعدادی از ردیف های صورتحساب بانک در مغایرت گیری شرکت کرده اند. امکان حذف یا ویرایش آن ها وجود ندارد"));
            }

            // The defaults apply when every stored row is being replaced: the balance starts from
            // the statement's PreviousBalance, the date floor is its StartDate and numbering
            // begins after zero.
            var sortCode = 0L;
            var previousBalance = bankStatement.PreviousBalance;
            var beforeDate = bankStatement.StartDate;
            var itemNotChanged = oldItems.Where(x => x.TrackingDate < fromDateEn).OrderBy(x => x.Index);


            if (itemNotChanged.Any())
            {
                // Rows before the start date stay, so the last of them by Index gives the opening
                // balance, the earliest allowed date and the last index.
                previousBalance = itemNotChanged.Last().Balance;
                beforeDate = itemNotChanged.Last().TrackingDate;
                sortCode = itemNotChanged.Last().Index;
            }

            var sortCodeApi = 0L;
            foreach (var model in c.Items)
            {
                sortCodeApi++;

                // Running balance: with 1000 carried in, a row with debit 200 and credit 0 must
                // show a balance of 800.
                previousBalance = previousBalance - model.Debit + model.Credit;
                if (model.TrackingDateLocal.IsEmpty())
                {
                    context.AddFailure(string.Format(translate.Format_Row_DateInvalid, model.Index));
                }
                if (model.Debit == 0 && model.Credit == 0)
                {
                    context.AddFailure(string.Format(translate.Format_Row_AmountOfBothDebtorAndCreditorCannotBeZero, model.Index));
                }

                var trackingDateTime = model.TrackingDateLocal.GetSystemDate();
                if (trackingDateTime < beforeDate)
                {
                    context.AddFailure(string.Format(translate.Format_RowDate_CannotBeSmallerThanPreviousRowOrStartOfConflict, model.Index));
                }

                if (model.Balance != previousBalance)
                {
                    context.AddFailure(string.Format(translate.Format_Row_RemainedIncorrect, model.Index));
                }

                if (trackingDateTime.HasValue)
                {
                    // The date floor moves only when the row's date converts; a bad date leaves
                    // the previous floor in place.
                    beforeDate = trackingDateTime.Value;
                }

                // This overwrites the request row's Index after its messages are built. With
                // sortCode 7, the third row becomes 10.
                model.Index = sortCode + sortCodeApi;
            }
        });
    }
}
