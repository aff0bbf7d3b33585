/*
 * Checks each row of an accounting note document. Every row needs an account and a subsidiary
 * account found in the repository, and any detail, cost center or project code it gives must match
 * an existing detail account. Failures name the document number and a one-based row number. A
 * missing account or an unknown subsidiary stops the scan at that row, while bad optional codes
 * are reported and the scan goes on.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators;

public class NoteDocumentValidator : AbstractValidator<NoteDocumentParamDto>
{
    public NoteDocumentValidator(IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate,
    ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Items)
            .CustomAsync(async (items, context, token) =>
            {
                var model = context.InstanceToValidate;

                // Materialized once so rows can be indexed and numbered.
                var itemList = items.ToList();

                // کنترل بودن شماره حساب در تمام آرتیکل های سند حسابداری
                for (var i = 0; i < itemList.Count; i++)
                {
                    var article = itemList[i];

                    if (article.Account == null)
                    {
                        context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0} ردیف {1}: مشخصات حساب وارد نشده"), model.Number, i + 1));
                        // Breaking here stops checking later rows, so only the first row without
                        // an account is reported.
                        break;
                    }

                    // Each row costs one sequential repository call for its subsidiary code, plus
                    // one more for each optional code it gives.
                    var subsidiary = await unitOfWork
                        .SubsidiaryAccountRepository
                        .GetAsync(article.Account.SubsidiaryCode);

                    if (subsidiary == null)
                    {
                        context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0} ردیف {1} حساب معین وارد نشده یا نامعتبر است"), model.Number, i + 1));
                        // Same early stop as above: rows after an unknown subsidiary aren't
                        // checked.
                        break;
                    }

                    // Optional codes don't break the loop. A row with bad detail and project codes
                    // yields two failures, and the next row is still checked.
                    if (article.Account.DetailCode != null)
                    {
                        var detail = await unitOfWork
                             .DetailAccountRepository
                             .GetByCodeAsync(article.Account.DetailCode.Value);

                        if (detail == null)
                        {
                            context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} حساب تفصیل نامعتبر است"), model.Number, i + 1));
                        }
                    }

                    if (article.Account.CostCenterCode != null)
                    {
                        // Cost center codes are looked up in the same detail account repository as
                        // detail codes.
                        var costCenter = await unitOfWork
                             .DetailAccountRepository
                             .GetByCodeAsync(article.Account.CostCenterCode.Value);

                        if (costCenter == null)
                        {
                            context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} حساب مرکز هزینه نامعتبر است"), model.Number, i + 1));
                        }
                    }

                    if (article.Account.ProjectCode != null)
                    {
                        // Project codes also go to the detail account repository.
                        var project = await unitOfWork
                             .DetailAccountRepository
                             .GetByCodeAsync(article.Account.ProjectCode.Value);

                        if (project == null)
                        {
                            context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} حساب پروژه نامعتبر است"), model.Number, i + 1));
                        }
                    }
                }
            });
    }
}
