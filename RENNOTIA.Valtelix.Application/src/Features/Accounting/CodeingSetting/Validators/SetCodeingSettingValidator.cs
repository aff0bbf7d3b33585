/*
 * Checks a request to change the digit lengths of the five account code levels: group, ledger,
 * subsidiary, detail group and detail. Each length must be above zero. A length that differs from
 * the one held in tokenHelper.LoginInfo is refused while that level's repository still counts any
 * records. A final rule on the whole command enforces how the levels nest and sets a minimum
 * detail length.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.CodeingSetting.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CodeingSetting.Validators
{
    public class SetCodeingSettingValidator : AbstractValidator<SetCodeingSettingCommand>
    {
        public SetCodeingSettingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            // Fetched once when the validator is built and shared by all five async rules, so this
            // instance must still be usable whenever validation runs.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.GroupAccountLength)
               .GreaterThan((short)0).WithMessage(translate.GetValue("طول حساب گروه درست وارد نشده"))
               .CustomAsync(async (groupAccountLength, context, token) =>
               {
                   // An unchanged length skips the count query, and a changed one is refused only
                   // when group accounts already exist. For example, with 2 in the login info,
                   // submitting 2 passes at once, while submitting 3 fails if the count is 1 or
                   // more.
                   if (groupAccountLength != tokenHelper.LoginInfo.GroupAccountLength)
                   {
                       if (await unitOfWork.GroupAccountRepository.GetCountAsync() > 0)
                       {
                           context.AddFailure(translate.GetValue("برای تغییر طول گروه حساب نباید هیچ حسابی از این نوع در سیستم موجود باشد"));
                       }
                   }
               });

            // Same pattern as the group length, compared with the login info's ledger length and
            // the ledger account count.
            RuleFor(c => c.LedgerAccountLength)
                .GreaterThan((short)0).WithMessage(translate.GetValue("طول حساب کل درست وارد نشده"))
                .CustomAsync(async (ledgerAccountLength, context, token) =>
                {
                    if (ledgerAccountLength != tokenHelper.LoginInfo.LedgerAccountLength)
                    {
                        if (await unitOfWork.LedgerAccountRepository.GetCountAsync() > 0)
                        {
                            context.AddFailure(translate.GetValue("برای تغییر طول حساب کل نباید هیچ حسابی از این نوع در سیستم موجود باشد"));
                        }
                    }
                });

            // Same check for the subsidiary level against its own repository count.
            RuleFor(c => c.SubsidiaryAccountLength)
                .GreaterThan((short)0).WithMessage(translate.GetValue("طول حساب معین درست وارد نشده"))
                .CustomAsync(async (subsidiaryAccountLength, context, token) =>
                {
                    if (subsidiaryAccountLength != tokenHelper.LoginInfo.SubsidiaryAccountLength)
                    {
                        if (await unitOfWork.SubsidiaryAccountRepository.GetCountAsync() > 0)
                        {
                            context.AddFailure(translate.GetValue("برای تغییر طول حساب معین نباید هیچ حسابی از این نوع در سیستم موجود باشد"));
                        }
                    }
                });
            // Detail account groups follow the same rule, counted through
            // DetailAccountGroupRepository.
            RuleFor(c => c.DetailAccountGroupLength)
                .GreaterThan((short)0).WithMessage(translate.GetValue("طول حساب گروه تفصیل درست وارد نشده"))
                .CustomAsync(async (detailAccountGroupLength, context, token) =>
                {
                    if (detailAccountGroupLength != tokenHelper.LoginInfo.DetailAccountGroupLength)
                    {
                        if (await unitOfWork.DetailAccountGroupRepository.GetCountAsync() > 0)
                        {
                            context.AddFailure(translate.GetValue("برای تغییر طول حساب گروه تفصیل نباید هیچ حسابی از این نوع در سیستم موجود باشد"));
                        }
                    }
                });
            // Same check for the detail level; its lower bound of 8 is applied in the
            // whole-command rule below.
            RuleFor(c => c.DetailAccountLength)
                .GreaterThan((short)0).WithMessage(translate.GetValue("طول حساب تفصیل درست وارد نشده"))
                 .CustomAsync(async (detailAccountLength, context, token) =>
                 {
                     if (detailAccountLength != tokenHelper.LoginInfo.DetailAccountLength)
                     {
                         if (await unitOfWork.DetailAccountRepository.GetCountAsync() > 0)
                         {
                             context.AddFailure(translate.GetValue("برای تغییر طول حساب تفصیل نباید هیچ حسابی از این نوع در سیستم موجود باشد"));
                         }
                     }
                 });
            // Each level must be strictly longer than the one it nests in. Each condition adds its
            // own failure, so one run can report several. Group is never compared with detail
            // group, and subsidiary is never compared with detail.
            RuleFor(c => c)
                .Custom((command, context) =>
                {
                    if (command.LedgerAccountLength <= command.GroupAccountLength)
                    {
                        context.AddFailure(translate.GetValue("طول حساب کل باید بزرگتر از طول گروه حساب باشد"));
                    }
                    if (command.SubsidiaryAccountLength <= command.LedgerAccountLength)
                    {
                        context.AddFailure(translate.GetValue("طول حساب معین باید بزرگتر از طول حساب کل باشد"));
                    }
                    if (command.DetailAccountLength <= command.DetailAccountGroupLength)
                    {
                        context.AddFailure(translate.GetValue("طول حساب تفصیل باید بزرگتر از طول حساب گروه تفصیل باشد"));
                    }
                    // This is an absolute floor on top of the relative check above. Detail 7 with
                    // detail group 3 passes the relative check but fails here, and a detail group
                    // of 8 raises the smallest accepted detail length to 9.
                    if (command.DetailAccountLength < 8)
                    {
                        context.AddFailure(translate.GetValue("طول حساب تفصیل باید بزرگتر مساوی هشت رقم باشد"));
                    }
                });

        }
    }
}
