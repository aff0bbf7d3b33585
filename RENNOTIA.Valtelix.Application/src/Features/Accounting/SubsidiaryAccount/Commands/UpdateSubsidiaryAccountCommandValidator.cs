/*
 * Validates an update of a subsidiary account: it needs a name and a positive six-digit code. Only
 * when documents are linked to the account does it also apply rules about which detail,
 * cost-center and project groups the account may keep or gain. The three levels are checked in
 * turn with the same pattern. Each offending group becomes its own translated failure, so one
 * update can report several. All repository calls go through a unit of work that is taken when the
 * validator is built and captured by the async rule.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;

public sealed class UpdateSubsidiaryAccountCommandValidator : AbstractValidator<UpdateSubsidiaryAccountCommand>
{
    public UpdateSubsidiaryAccountCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(s => s.Name)
            .NotEmpty()
            .WithMessage(translate.GetValue("نام حساب معین وارد نشده است"));

        // Stop ends the chain at the first failure, and the DependentRules below run only when
        // every Code rule has passed. The document queries therefore never see a code that is not
        // positive or not six digits long. The length comes from the decimal text, so 100000
        // through 999999 pass.
        RuleFor(s => s.Code)
            .Cascade(CascadeMode.Stop)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد حساب معین نا معتبر است"))
            .Must(a => a.ToString().Length == 6)
            .WithMessage(translate.GetValue("کد حساب معین باید یک عدد شش رقمی باشد و با کد کل خود شروع شود"))
             .DependentRules(() =>
             {
                 RuleFor(s => s)
                     .CustomAsync(async (command, context, token) =>
                     {
                         // When no document links to this account, every group change is accepted
                         // and this rule adds no failure.
                         if (await unitOfWork.DocumentRepository.HasLinkSubsidiaryAccountAsync(command.Code))
                         {
                             // These are the group codes already linked to the account. They are
                             // subtracted from the requested codes below, so only newly added
                             // groups count as additions.
                             var linked = await unitOfWork.SubsidiaryAccountRepository.GetAllLinkedDetailAccountGroupCodeAsync(command.Code);
                             // For the detail, cost center and project levels, the first branch
                             // reports groups that documents still use. The else branch reports
                             // any requested group the account does not have yet when no group at
                             // that level is in use yet.
                             if (await unitOfWork.AccountingDocumentItemRepository.IsRelevantDetailAccountGroupAsync(command.Code))
                             {
                                 // Each group returned for the account code and the requested
                                 // codes yields one failure naming that group and the account.
                                 var getRelevantDetailAccountGroups =
                                     await unitOfWork.AccountingDocumentItemRepository.GetRelevantDetailAccountGroupAsync(command.Code, command.DetailAccountGroupCodes);

                                 foreach (var item in getRelevantDetailAccountGroups)
                                 {
                                     context.AddFailure(string.Format(translate.GetValue("گروه تفصیل {0} برای معین {1} دارای سند حسابداری می باشد امکان حذف ارتباط وجود ندارد"), item.Name,
                                         command.Name));
                                 }
                             }
                             else
                             {
                                 // With a null list the add check is skipped, and Except is never
                                 // called on null.
                                 if (command.DetailAccountGroupCodes != null)
                                 {
                                     // Except drops both linked codes and duplicates. With linked
                                     // {10, 20} and requested {20, 30, 30}, only 30 is looked up,
                                     // and it fails only if the repository returns it for the
                                     // GroupDetail level.
                                     var getDetailAccountGroup = await unitOfWork.SubsidiaryAccountRepository.GetDetailAccountGroupsAsync(DetailAccountLevel.GroupDetail, command.DetailAccountGroupCodes.Except(linked));
                                     foreach (var item in getDetailAccountGroup)
                                     {
                                         // The account name fills both the second and the third
                                         // placeholder.
                                         context.AddFailure(string.Format(translate.GetValue("امکان اضافه کردن گروه تفصیل {0} برای معین {1} وجود ندارد معین {2} دارای سند حسابداری می باشد"), item.Name, command.Name, command.Name));
                                     }
                                 }

                             }


                             // The cost-center level follows the same pattern. This query also
                             // receives the same DetailAccountGroupCodes list that is used at
                             // every level.
                             if (await unitOfWork.AccountingDocumentItemRepository.IsRelevantCostCenterAccountGroupAsync(command.Code))
                             {
                                 var getRelevantCostCenterAccountGroups =
                                     await unitOfWork.AccountingDocumentItemRepository.GetRelevantCostCenterAccountGroupAsync(command.Code, command.DetailAccountGroupCodes);

                                 foreach (var item in getRelevantCostCenterAccountGroups)
                                 {
                                     context.AddFailure(
                                         string.Format(translate.GetValue("گروه مرکز هزینه {0} برای معین {1} دارای سند حسابداری می باشد امکان حذف ارتباط وجود ندارد"), item.Name, command.Name));
                                 }
                             }
                             else
                             {
                                 if (command.DetailAccountGroupCodes != null)
                                 {
                                     // Only the level argument differs from the detail branch.
                                     var getDetailAccountGroup = await unitOfWork.SubsidiaryAccountRepository.GetDetailAccountGroupsAsync(DetailAccountLevel.GroupCostCenter, command.DetailAccountGroupCodes.Except(linked));

                                     foreach (var item in getDetailAccountGroup)
                                     {
                                         context.AddFailure(string.Format(translate.GetValue("امکان اضافه کردن گروه مرکز هزینه {0} برای معین {1} وجود ندارد معین {2} دارای سند حسابداری می باشد"), item.Name, command.Name, command.Name));
                                     }
                                 }

                             }

                             // The project level is checked last, so its failures come after any
                             // from the two earlier levels.
                             if (await unitOfWork.AccountingDocumentItemRepository.IsRelevantProjectAccountGroupAsync(command.Code))
                             {
                                 var getRelevantProjectAccountGroups =
                                     await unitOfWork.AccountingDocumentItemRepository.GetRelevantProjectAccountGroupAsync(command.Code, command.DetailAccountGroupCodes);

                                 foreach (var item in getRelevantProjectAccountGroups)
                                 {
                                     context.AddFailure(string.Format(translate.GetValue("گروه پروژه {0} برای معین {1} دارای سند حسابداری می باشد امکان حذف ارتباط وجود ندارد"), item.Name,
                                         command.Name));
                                 }
                             }
                             else
                             {
                                 if (command.DetailAccountGroupCodes != null)
                                 {
                                     var getDetailAccountGroup = await unitOfWork.SubsidiaryAccountRepository.GetDetailAccountGroupsAsync(DetailAccountLevel.GroupProject, command.DetailAccountGroupCodes.Except(linked));

                                     foreach (var item in getDetailAccountGroup)
                                     {
                                         context.AddFailure(string.Format(translate.GetValue("امکان اضافه کردن گروه پروژه {0} برای معین {1} وجود ندارد معین {2} دارای سند حسابداری می باشد"), item.Name, command.Name, command.Name));
                                     }
                                 }
                             }
                         }
                     });
             });

    }

}
