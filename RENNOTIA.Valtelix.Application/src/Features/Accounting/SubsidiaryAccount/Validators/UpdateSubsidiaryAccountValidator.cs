/*
 * Validates an update to a subsidiary account. Code and Name must be present, and Name can be at
 * most 255 characters. Only when the account already appears in accounting documents are the
 * detail, cost center and project group levels checked, each in the same way. If documents use the
 * account at that level, every group the repository reports adds a failure; otherwise every newly
 * requested group of that level adds one.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Validators;

public class UpdateSubsidiaryAccountValidator : AbstractValidator<UpdateSubsidiaryAccountCommand>
{
    public UpdateSubsidiaryAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c.Code)
            .NotEmpty().WithMessage(translate.GetValue("کد حساب معین وارد نشده است"));

        // An empty name can only fail NotEmpty, since it is within the length limit.
        RuleFor(c => c.Name)
            .NotEmpty().WithMessage(translate.GetValue("نام حساب معین وارد نشده است"))
            .MaximumLength(255)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان حساب معین بیش از حد مجاز است"));

        // This runs even if Code or Name failed above, because it is a separate rule; its messages
        // include command.Name, which may then be empty.
        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                var unitOfWork = unitOfWorkContext.GetUnitOfWork();

                // Every group check sits inside this branch, so an account not yet used in
                // accounting documents passes with any group list.
                if (await unitOfWork.DocumentRepository.HasLinkSubsidiaryAccountAsync(command.Code))
                {
                    // Groups already linked to the account. They are fetched once and used only by
                    // the three else branches, to tell new groups from existing ones.
                    var linked = await unitOfWork.SubsidiaryAccountRepository.GetAllLinkedDetailAccountGroupCodeAsync(command.Code);
                    // When documents use the account at the detail level, the check looks at
                    // groups in use rather than at groups being added.
                    if (await unitOfWork.DocumentRepository.HasLinkSubsidiaryAccountDetailLevelAsync(command.Code))
                    {
                        // The repository receives the requested group list and decides which
                        // groups to report; each one it returns adds a failure naming the group
                        // and the account.
                        var details = await unitOfWork.AccountingDocumentItemRepository.GetRelevantDetailAccountGroupAsync(
                            command.Code, command.DetailAccountGroupCodes);

                        foreach (var detail in details)
                        {
                            context.AddFailure(string.Format(
                                translate.GetValue("گروه تفصیل {0} برای معین {1} دارای سند حسابداری می باشد امکان حذف ارتباط وجود ندارد"),
                                detail.Name, command.Name));
                        }
                    }
                    else
                    {
                        // A null group list means nothing is being added at this level, so nothing
                        // is checked. A non-empty list fails once for every group of this level
                        // that it names and the account does not have yet.
                        if (command.DetailAccountGroupCodes != null)
                        {
                            // Except drops linked codes and repeats, and the repository keeps only
                            // Detail-level groups. For example, a request for 1, 2, 2, 3 with 2
                            // already linked sends 1 and 3, and each of those that is a detail
                            // group fails.
                            var detailsExists = await unitOfWork.DetailAccountGroupRepository.GetAllAsync(
                                DetailAccountLevel.Detail, command.DetailAccountGroupCodes.Except(linked));

                            foreach (var detail in detailsExists.Result)
                            {
                                // The account name fills both the {1} and {2} slots.
                                context.AddFailure(string.Format(
                                    translate.GetValue("امکان اضافه کردن گروه تفصیل {0} برای معین {1} وجود ندارد معین {2} دارای سند حسابداری می باشد"),
                                    detail.Name, command.Name, command.Name));
                            }
                        }
                    }

                    // This is the same pattern for the cost center level, using the same requested
                    // list and the same linked set.
                    if (await unitOfWork.DocumentRepository.HasLinkSubsidiaryAccountCostCenterLevelAsync(command.Code))
                    {
                        var costCenters = await unitOfWork.AccountingDocumentItemRepository.GetRelevantCostCenterAccountGroupAsync(
                            command.Code, command.DetailAccountGroupCodes);

                        foreach (var costCenter in costCenters)
                        {
                            context.AddFailure(string.Format(
                                translate.GetValue("گروه مرکز هزینه {0} برای معین {1} دارای سند حسابداری می باشد امکان حذف ارتباط وجود ندارد"),
                                costCenter.Name, command.Name));
                        }
                    }
                    else
                    {
                        if (command.DetailAccountGroupCodes != null)
                        {
                            // Only CostCenter-level groups survive this lookup, so a requested
                            // group of another level adds no failure here.
                            var costCentersExists = await unitOfWork.DetailAccountGroupRepository.GetAllAsync(
                                DetailAccountLevel.CostCenter, command.DetailAccountGroupCodes.Except(linked));

                            foreach (var costCenter in costCentersExists.Result)
                            {
                                context.AddFailure(string.Format(
                                    translate.GetValue("امکان اضافه کردن گروه مرکز هزینه {0} برای معین {1} وجود ندارد معین {2} دارای سند حسابداری می باشد"),
                                    costCenter.Name, command.Name, command.Name));
                            }
                        }
                    }

                    // This is the same pattern for the project level; failures from all three
                    // levels accumulate, so one update can report several at once.
                    if (await unitOfWork.DocumentRepository.HasLinkSubsidiaryAccountProjectLevelAsync(command.Code))
                    {
                        var projects = await unitOfWork.AccountingDocumentItemRepository.GetRelevantProjectAccountGroupAsync(
                            command.Code, command.DetailAccountGroupCodes);

                        foreach (var project in projects)
                        {
                            context.AddFailure(string.Format(
                                translate.GetValue("گروه پروژه {0} برای معین {1} دارای سند حسابداری می باشد امکان حذف ارتباط وجود ندارد"),
                                project.Name, command.Name));
                        }
                    }
                    else
                    {
                        if (command.DetailAccountGroupCodes != null)
                        {
                            var projectsExists = await unitOfWork.DetailAccountGroupRepository.GetAllAsync(
                                DetailAccountLevel.Project, command.DetailAccountGroupCodes.Except(linked));

                            foreach (var project in projectsExists.Result)
                            {
                                context.AddFailure(string.Format(
                                    translate.GetValue("امکان اضافه کردن گروه پروژه {0} برای معین {1} وجود ندارد معین {2} دارای سند حسابداری می باشد"),
                                    project.Name, command.Name, command.Name));
                            }
                        }
                    }
                }
            });
    }
}
