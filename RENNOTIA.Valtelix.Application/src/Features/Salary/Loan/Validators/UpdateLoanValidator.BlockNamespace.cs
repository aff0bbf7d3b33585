/*
 * Guards loan edits. Once any stored installment has a wage receipt code or is marked as a manual
 * payment, each paid installment must come back unchanged, and the loan's personnel, amount, start
 * date, commission and type are frozen. Each breach adds its own failure.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.Loan.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Validators
{
    public class UpdateLoanValidator : AbstractValidator<UpdateLoanCommand>
    {
        public UpdateLoanValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            // The unit of work is taken once at construction and is shared by every validation run
            // of this instance.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(command => command)
                .CustomAsync(async (command, context, token) =>
                {
                    var loan = await unitOfWork.LoanRepository.GetAsync(command.Code);

                    // An installment counts as paid if it has a wage receipt code or the manual
                    // payment flag. When none are paid, every field may change and only the sum
                    // rule applies.
                    var installments = loan.Installments.Where(x => x.WageReceiptCode.HasValue || x.IsManualPayment);

                    if (installments.Any())
                    {

                        foreach (var item in installments)
                        {
                            var newItem = command.Installments.FirstOrDefault(x => x.Code == item.Code);
                            // A paid installment fails if no command installment has its Code, or
                            // if the matched one differs in amount or local date. One message is
                            // added per such installment, so two altered paid installments produce
                            // two identical failures.
                            if (newItem == null || newItem.Amount != item.Amount || newItem.DateLocal != item.DateLocal)
                                context.AddFailure(translate.GetValue("امکان ویرایش قسط پرداخت شده وجود ندارد"));
                        }

                        if (loan.Loan.PersonnelCode != command.PersonnelCode)
                        {
                            context.AddFailure(translate.GetValue("به دلیل وجود قسط پرداخت شده امکان ویرایش کارمند وجود ندارد"));
                        }

                        if (loan.Loan.LoanAmount != command.LoanAmount)
                        {

                            context.AddFailure(translate.GetValue("به دلیل وجود قسط پرداخت شده امکان ویرایش مبلغ وام وجود ندارد"));
                        }

                        if (loan.Loan.StartDateLocal != command.StartDateLocal)
                        {
                            context.AddFailure(translate.GetValue("به دلیل وجود قسط پرداخت شده امکان ویرایش تاریخ شروع اقساط وجود ندارد"));
                        }

                        if (loan.Loan.CommissionAmount != command.CommissionAmount)
                        {
                            context.AddFailure(translate.GetValue("به دلیل وجود قسط پرداخت شده امکان ویرایش مبلغ کارمزد وام وجود ندارد"));
                        }

                        if (loan.Loan.LoanTypeCode != command.LoanTypeCode)
                        {
                            context.AddFailure(translate.GetValue("به دلیل وجود قسط پرداخت شده امکان ویرایش نوع وام وجود ندارد"));
                        }
                    }
                });

            // The sum rule from LoanValidator is checked on every update, whether or not any
            // installments are paid.
            Include(new LoanValidator(translate));
        }
    }
}
