/*
 * Validates a TreasuryDocumentParamDto. The issuer system must be a defined enum value, the date
 * must lie between LoginInfo.StartSalMali and EndSalMali, and at least one item is required. One
 * async rule then walks the items and, for each source and destination endpoint, looks up the
 * entity its AssignorType names in the matching repository, adding a failure when none is found.
 * All lookups share one unit of work taken when the validator is constructed.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands
{
    public sealed class TreasuryDocumentCommandValidator : AbstractValidator<TreasuryDocumentParamDto>
    {
        public TreasuryDocumentCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            RuleFor(c => c.IssuerSystem).IsInEnum().WithMessage(translate.GetValue("سیستم صادر کننده معتبر نمی باشد"));
            // Both bounds are read once, when the validator is constructed, and cut to their date
            // part; both comparisons are inclusive, so dates on the first and last day pass.
            RuleFor(c => c.Date).NotEmpty().WithMessage(translate.GetValue("تاریخ سند وارد نشده است")).
                GreaterThanOrEqualTo(tokenHelper.LoginInfo.StartSalMali.Value.Date).WithMessage(translate.DocumentDateNotInFiscalYear).
                LessThanOrEqualTo(tokenHelper.LoginInfo.EndSalMali.Value.Date).WithMessage(translate.DocumentDateNotInFiscalYear);
            RuleFor(c => c.Items).NotEmpty().WithMessage(translate.TreasuryDetailsNotEntered);
            // With an empty Items list the loop does nothing, and only the NotEmpty rule above
            // reports.
            RuleFor(c => c).CustomAsync(async (c, context, token) =>
            {

                foreach (var item in c.Items)
                {
                    if (item.From.Type == Domain.Enums.Treasury.AssignorType.CashDesk)
                    {
                        var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(item.From.Code);
                        if (cashDesk == null)
                        {
                            context.AddFailure(translate.GetValue("صندوق خزانه مبدا وجود ندارد"));
                            // continue skips the item's remaining endpoint checks; for example, a
                            // missing source cash desk hides a missing destination correspondent
                            // on the same item, so only one failure appears.
                            continue;
                        }
                    }
                    if (item.To.Type == Domain.Enums.Treasury.AssignorType.CashDesk)
                    {
                        var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(item.To.Code);
                        if (cashDesk == null)
                        {
                            context.AddFailure(translate.GetValue("صندوق خزانه مقصد وجود ندارد"));
                            continue;
                        }
                    }
                    if (item.From.Type == Domain.Enums.Treasury.AssignorType.BankAccount)
                    {
                        var bankAccount = await unitOfWork.BankAccountRepository.GetAsync(item.From.Code);
                        if (bankAccount == null)
                        {
                            context.AddFailure(translate.GetValue("حساب بانکی مبدا وجود ندارد"));
                            continue;
                        }

                    }
                    if (item.To.Type == Domain.Enums.Treasury.AssignorType.BankAccount)
                    {
                        var bankAccount = await unitOfWork.BankAccountRepository.GetAsync(item.To.Code);
                        // When no bank account matches and the operation type is Document, a POS
                        // record with the same code is accepted as the destination; for any other
                        // operation type only a bank account satisfies it.
                        if (bankAccount == null && item.TrsOperationType == Domain.Enums.Treasury.TrsOperationType.Document)
                        {
                            var pos = await unitOfWork.PosRepository.GetAsync(item.To.Code);
                            if (pos == null)
                                context.AddFailure(translate.GetValue("حساب بانکی مقصد وجود ندارد"));
                        }
                        else
                        {
                            if (bankAccount == null)
                                context.AddFailure(translate.GetValue("حساب بانکی مقصد وجود ندارد"));
                        }
                    }

                    if (item.From.Type == Domain.Enums.Treasury.AssignorType.Correspondent)
                    {
                        var correspondent = await unitOfWork.CorrespondentRepository.GetAsync(item.From.Code, false);
                        if (correspondent == null)
                        {
                            context.AddFailure(translate.GetValue("طرفحساب مبدا وجود ندارد"));
                            // This is the last branch that ends the item early; the destination
                            // correspondent and cost-income checks below do not continue, so one
                            // item can add several failures from them.
                            continue;
                        }
                    }
                    if (item.To.Type == Domain.Enums.Treasury.AssignorType.Correspondent)
                    {
                        var correspondent = await unitOfWork.CorrespondentRepository.GetAsync(item.To.Code, false);
                        if (correspondent == null)
                        {
                            context.AddFailure(translate.GetValue("طرفحساب مقصد وجود ندارد"));
                        }
                    }
                    if (item.From.Type == Domain.Enums.Treasury.AssignorType.CostIncomeType)
                    {
                        // A source code is looked up as the Income kind and a destination code as
                        // the Cost kind, so each side is checked against a different kind.
                        var costIncomeType = await unitOfWork.CostIncomeTypeRepository.GetAsync(item.From.Code, Application.Enums.Treasury.CostIncomeCommandType.Income);
                        if (costIncomeType == null)
                        {
                            context.AddFailure(translate.GetValue("نوع درامد وجود ندارد"));
                        }

                    }
                    if (item.To.Type == Domain.Enums.Treasury.AssignorType.CostIncomeType)
                    {
                        var costIncomeType = await unitOfWork.CostIncomeTypeRepository.GetAsync(item.To.Code, Application.Enums.Treasury.CostIncomeCommandType.Cost);
                        if (costIncomeType == null)
                        {
                            context.AddFailure(translate.GetValue("نوع هزینه وجود ندارد"));
                        }

                    }
                }
            });
        }
    }
}
