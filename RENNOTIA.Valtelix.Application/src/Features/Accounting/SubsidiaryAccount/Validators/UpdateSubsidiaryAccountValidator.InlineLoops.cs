/*
 * Checks an update subsidiary account command. Code and Name are required, and Name is limited to
 * 255 characters. If accounting documents already use the account, an async rule guards changes to
 * its group links at three levels: detail, cost center and project. For each level it either
 * reports groups that documents use at that level, whose link cannot be removed, or reports
 * requested groups of that level the account does not yet have, which cannot be added. When no
 * document uses the account, the group codes pass unchecked.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Validators;

public class UpdateSubsidiaryAccountValidator : AbstractValidator<UpdateSubsidiaryAccountCommand>
{
    public UpdateSubsidiaryAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد حساب معین وارد نشده است"));
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام حساب معین وارد نشده است")).MaximumLength(255).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان حساب معین بیش از حد مجاز است"));
        // Runs as its own rule, so with default cascade settings it runs even when Code or Name
        // failed.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

            #region تفصیل
            // Every group check below sits inside this test, so an account with no accounting
            // documents can change its groups freely.
            if (await unitOfWork.DocumentRepository.HasLinkSubsidiaryAccountAsync(command.Code))
            {
                // Read once and reused by all three levels to find which requested codes would be
                // new links.
                var linked = await unitOfWork.SubsidiaryAccountRepository.GetAllLinkedDetailAccountGroupCodeAsync(command.Code);
                // Documents post to this account at the detail level, so the repository is given
                // the requested codes and returns the groups that cannot be unlinked; which groups
                // count as relevant is decided there.
                if (await unitOfWork.DocumentRepository.HasLinkSubsidiaryAccountDetailLevelAsync(command.Code))
                {
                    // One failure is added per returned group, naming the group and the account.
                    foreach (var item in await unitOfWork.AccountingDocumentItemRepository.GetRelevantDetailAccountGroupAsync(command.Code, command.DetailAccountGroupCodes))
                    {
                        context.AddFailure(string.Format(translate.GetValue("گروه تفصیل {0} برای معین {1} دارای سند حسابداری می باشد امکان حذف ارتباط وجود ندارد"), item.Name, command.Name));
                    }
                }
                else if (command.DetailAccountGroupCodes != null)
                {
                    // Only Detail level groups among the requested codes that the account does not have yet are listed here.
                    foreach (var item in (await unitOfWork.DetailAccountGroupRepository.GetAllAsync(Domain.Enums.Accounting.DetailAccountLevel.Detail, command.DetailAccountGroupCodes.Except(linked))).Result)
                    {
                        // command.Name fills both {1} and {2} in this message. As a worked case:
                        // linked {5, 7} and requested {7, 9} give Except {9}, and if group 9 is at
                        // the Detail level it is reported here.
                        context.AddFailure(string.Format(translate.GetValue("امکان اضافه کردن گروه تفصیل {0} برای معین {1} وجود ندارد معین {2} دارای سند حسابداری می باشد"), item.Name, command.Name, command.Name));
                    }
                }

                // Each level is checked on its own, so one account can hit the "cannot remove"
                // branch at one level and the "cannot add" branch at another.
                if (await unitOfWork.DocumentRepository.HasLinkSubsidiaryAccountCostCenterLevelAsync(command.Code))
                {
                    foreach (var item in await unitOfWork.AccountingDocumentItemRepository.GetRelevantCostCenterAccountGroupAsync(command.Code, command.DetailAccountGroupCodes))
                    {
                        context.AddFailure(string.Format(translate.GetValue("گروه مرکز هزینه {0} برای معین {1} دارای سند حسابداری می باشد امکان حذف ارتباط وجود ندارد"), item.Name, command.Name));
                    }
                }
                else if (command.DetailAccountGroupCodes != null)
                {
                    // Same set difference as the detail level, limited to cost center groups.
                    foreach (var item in (await unitOfWork.DetailAccountGroupRepository.GetAllAsync(Domain.Enums.Accounting.DetailAccountLevel.CostCenter, command.DetailAccountGroupCodes.Except(linked))).Result)
                    {
                        context.AddFailure(string.Format(translate.GetValue("امکان اضافه کردن گروه مرکز هزینه {0} برای معین {1} وجود ندارد معین {2} دارای سند حسابداری می باشد"), item.Name, command.Name, command.Name));
                    }
                }

                // The project level follows the same two-branch pattern as the detail and cost
                // center levels.
                if (await unitOfWork.DocumentRepository.HasLinkSubsidiaryAccountProjectLevelAsync(command.Code))
                {
                    foreach (var item in await unitOfWork.AccountingDocumentItemRepository.GetRelevantProjectAccountGroupAsync(command.Code, command.DetailAccountGroupCodes))
                    {
                        context.AddFailure(string.Format(translate.GetValue("گروه پروژه {0} برای معین {1} دارای سند حسابداری می باشد امکان حذف ارتباط وجود ندارد"), item.Name, command.Name));
                    }
                }
                else if (command.DetailAccountGroupCodes != null)
                {
                    // Requested project groups not in linked are reported as not addable; a null
                    // code list skips this branch.
                    foreach (var item in (await unitOfWork.DetailAccountGroupRepository.GetAllAsync(Domain.Enums.Accounting.DetailAccountLevel.Project, command.DetailAccountGroupCodes.Except(linked))).Result)
                    {
                        context.AddFailure(string.Format(translate.GetValue("امکان اضافه کردن گروه پروژه {0} برای معین {1} وجود ندارد معین {2} دارای سند حسابداری می باشد"), item.Name, command.Name, command.Name));
                    }
                }
            }
            #endregion

        });
    }
}
