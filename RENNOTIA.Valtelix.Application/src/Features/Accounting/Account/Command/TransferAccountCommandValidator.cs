/*
 * Validates a transfer between an origin account and a destination account. Two simple rules
 * require each side's SubsidiaryCode to be above zero. One async rule then looks up each given
 * detail, cost center and project code. It checks that the two subsidiaries link alike at any
 * level where neither side resolved an account, and it rejects the transfer when the origin
 * already has certained articles. Failures are added one by one, so a single run can report
 * several of them.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Domain.ValueObjects;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;


namespace RENNOTIA.Valtelix.Application.Features.Accounting.Account.Command;

public sealed class TransferAccountCommandValidator : AbstractValidator<TransferAccountCommand>
{
    public TransferAccountCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        // Fetched once here and captured by the async lambda below, so every validation run by
        // this validator instance uses the same unit of work.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Zero or a negative code fails with the translated origin message, and the destination
        // rule below mirrors this.
        RuleFor(c => c.FromAccount.SubsidiaryCode)
            .GreaterThan(0)
            .WithMessage(translate.PleaseSpecifyOriginMoain);

        RuleFor(c => c.ToAccount.SubsidiaryCode)
            .GreaterThan(0)
            .WithMessage(translate.PleaseSpecifyDestinationMoain);

        // A single custom rule over the whole command, because its checks need both sides and
        // repository calls. All awaits run one after another.
        RuleFor(c => c)
            .CustomAsync(async (c, context, token) =>
            {
                // These stay null unless a lookup below finds an account, and that null state
                // later decides which link-level checks run.
                var fromDetailAccount = default(DetailAccountDto);
                var fromCostCenterAccount = default(DetailAccountDto);
                var fromProjectAccount = default(DetailAccountDto);

                // Null and -1 both mean no code was given, so no lookup happens. Cost center and
                // project codes are also resolved through DetailAccountRepository. A code that
                // finds nothing adds a failure and leaves the variable null.
                if (c.FromAccount.DetailCode is not null && c.FromAccount.DetailCode != -1)
                {
                    fromDetailAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(c.FromAccount.DetailCode.Value);
                    if (fromDetailAccount == null)
                    {

                        context.AddFailure(translate.GetValue("حساب تفصیل مبدا معتبر نیست"));
                    }
                }


                if (c.FromAccount.CostCenterCode is not null && c.FromAccount.CostCenterCode != -1)
                {
                    fromCostCenterAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(c.FromAccount.CostCenterCode.Value);
                    if (fromCostCenterAccount == null)
                    {
                        context.AddFailure(translate.GetValue("حساب مرکز هزینه مبدا معتبر نیست"));
                    }
                }

                if (c.FromAccount.ProjectCode is not null && c.FromAccount.ProjectCode != -1)
                {
                    fromProjectAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(c.FromAccount.ProjectCode.Value);
                    if (fromProjectAccount == null)
                    {
                        context.AddFailure(translate.GetValue("حساب پروژه مبدا معتبر نیست"));
                    }
                }



                // The destination block follows the same pattern as the origin block.
                var toDetailAccount = default(DetailAccountDto);
                var toCostCenterAccount = default(DetailAccountDto);
                var toProjectAccount = default(DetailAccountDto);

                if (c.ToAccount.DetailCode is not null && c.ToAccount.DetailCode != -1)
                {
                    toDetailAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(c.ToAccount.DetailCode.Value);
                    if (toDetailAccount == null)
                    {
                        context.AddFailure(translate.GetValue("حساب تفصیل مقصد معتبر نیست"));
                    }
                }


                if (c.ToAccount.CostCenterCode is not null && c.ToAccount.CostCenterCode != -1)
                {
                    toCostCenterAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(c.ToAccount.CostCenterCode.Value);
                    if (toCostCenterAccount == null)
                    {
                        context.AddFailure(translate.GetValue("حساب مرکز هزینه مقصد معتبر نیست"));
                    }
                }

                if (c.ToAccount.ProjectCode is not null && c.ToAccount.ProjectCode != -1)
                {
                    toProjectAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(c.ToAccount.ProjectCode.Value);
                    if (toProjectAccount == null)
                    {
                        context.AddFailure(translate.GetValue("حساب پروژه مقصد معتبر نیست"));
                    }
                }


                // The link check runs only when neither side resolved a detail account, which
                // includes a code that was given but not found. Example: an origin DetailCode of
                // -1 and a null destination skip both lookups, so IsEqualLinkDetailLevelAsync
                // compares the two subsidiaries. An origin DetailCode of 5 that resolves skips the
                // check.
                if (toDetailAccount is null && fromDetailAccount is null)
                {
                    if (!await unitOfWork.SubsidiaryAccountRepository.IsEqualLinkDetailLevelAsync(c.FromAccount.SubsidiaryCode, c.ToAccount.SubsidiaryCode))
                    {
                        context.AddFailure(translate.GetValue("معین های مبدا و مقصد باید از سطح تفصیل ارتباط همسانی داشته باشند"));
                    }
                }

                // The cost center and project checks follow the same rule, each through its own
                // repository method.
                if (toCostCenterAccount is null && fromCostCenterAccount is null)
                {
                    if (!await unitOfWork.SubsidiaryAccountRepository.IsEqualLinkCostCenterLevelAsync(c.FromAccount.SubsidiaryCode, c.ToAccount.SubsidiaryCode))
                    {
                        context.AddFailure(translate.GetValue("معین های مبدا و مقصد باید از سطح مرکز هزینه ارتباط همسانی داشته باشند"));
                    }
                }

                if (toProjectAccount is null && fromProjectAccount is null)
                {
                    if (!await unitOfWork.SubsidiaryAccountRepository.IsEqualLinkProjectLevelAsync(c.FromAccount.SubsidiaryCode, c.ToAccount.SubsidiaryCode))
                    {
                        context.AddFailure(translate.GetValue("معین های مبدا و مقصد باید از سطح پروژه ارتباط همسانی داشته باشند"));
                    }
                }

                // Only the origin is checked here. Its codes go into the Account value as given,
                // so a null or -1 code reaches GetCertainedArticleCountAsync unchanged. Any count
                // above zero blocks the transfer.
                if (await unitOfWork.DocumentRepository.GetCertainedArticleCountAsync(new RENNOTIA.Valtelix.Domain.ValueObjects.Account(c.FromAccount.SubsidiaryCode, c.FromAccount.DetailCode, c.FromAccount.CostCenterCode, c.FromAccount.ProjectCode)) > 0)
                {
                    context.AddFailure(translate.ANumberOfSelectedAccountDocumentsHaveCertainOrFinalized_TransferImpossible);
                }

            });

    }

}
