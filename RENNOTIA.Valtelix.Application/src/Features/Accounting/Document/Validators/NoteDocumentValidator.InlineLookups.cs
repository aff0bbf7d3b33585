/*
 * Validates the rows of a note document one by one. Each row must have account data and an
 * existing subsidiary account. Any detail, cost center or project code that is given must match an
 * existing detail account. Each failure names the document number and the row number. A missing
 * account or an unknown subsidiary stops the check for all later rows, while a bad optional code
 * is recorded and the loop goes on.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using System;
using System.Linq;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators
{
    public class NoteDocumentValidator : AbstractValidator<NoteDocumentParamDto>
    {
        public NoteDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            // Taken once at construction and captured by the async rule, so every row lookup in a
            // validation run goes through this one unit of work.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            
            RuleFor(c => c.Items)
                .CustomAsync(async (items, context, token) =>
                {
                    var model = context.InstanceToValidate;

                    // Copied to a list so rows can be reached by index, and the index can be
                    // turned into a row number.
                    var validAccounts = items.ToList();
                    for (int i = 0; i < validAccounts.Count; i++)
                    {
                        var article = validAccounts[i];

                        if(article.Account == null)
                        {
                            // i + 1 makes row numbers one-based, so the first row is reported as
                            // row 1.
                            context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0} ردیف {1}: مشخصات حساب وارد نشده"), model.Number, i + 1));
                            // return leaves the whole rule, not just this row, so only this one
                            // failure is added for the row.
                            return;
                        }
                        
                        // Lookups are awaited one at a time, in row order. The subsidiary is
                        // checked before the optional codes, so those codes are only looked up
                        // once the subsidiary exists.
                        if(await unitOfWork.SubsidiaryAccountRepository.GetAsync(article.Account.SubsidiaryCode) == null)
                        {
                            context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0} ردیف {1} حساب معین وارد نشده یا نامعتبر است"), model.Number, i + 1));
                            return;
                        }
                        
                        // The detail, cost center and project codes all go through the same
                        // DetailAccountRepository lookup. Each is checked only when it has a value
                        // and adds its own failure, so a single row can report up to three.
                        if(article.Account.DetailCode != null)
                            if (await unitOfWork.DetailAccountRepository.GetByCodeAsync(article.Account.DetailCode.Value) == null)
                            {
                                context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} حساب تفصیل نامعتبر است"), model.Number, i + 1));
                            }

                        if (article.Account.CostCenterCode != null)
                            if (await unitOfWork.DetailAccountRepository.GetByCodeAsync(article.Account.CostCenterCode.Value) == null)
                            {
                                context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} حساب مرکز هزینه نامعتبر است"), model.Number, i + 1));
                            }

                        if (article.Account.ProjectCode != null)
                            if (await unitOfWork.DetailAccountRepository.GetByCodeAsync(article.Account.ProjectCode.Value) == null)
                            {
                                context.AddFailure(string.Format(translate.GetValue("سند حسابداری شماره {0}: ردیف {1} حساب پروژه نامعتبر است"), model.Number, i + 1));
                            }
                    }
                });

            
        }
    }
}
