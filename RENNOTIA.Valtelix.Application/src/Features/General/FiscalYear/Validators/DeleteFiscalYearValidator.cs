/*
 * Guards deletion of a fiscal year. The Code must be non-empty, and only then is the delete
 * checked against the login's current year, the fiscal-year count, and links from invoices,
 * treasury documents and documents. Each blocking condition adds its own failure, so one request
 * can collect several messages.
 */
using System;
using FluentValidation;
using FluentValidation.Validators;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using Microsoft.Extensions.DependencyInjection;

namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Validators
{
    public class DeleteFiscalYearValidator : AbstractValidator<DeleteFiscalYearCommand>
    {
        public DeleteFiscalYearValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // Cascade Stop with DependentRules means an empty Code yields only the
            // FiscalYearNotEnterCorrectly message, and none of the repository lookups run.
            RuleFor(c => c.Code).Cascade(CascadeMode.Stop).NotEmpty().WithMessage(translate.FiscalYearNotEnterCorrectly).DependentRules(() =>
            {
                RuleFor(c => c).CustomAsync(async (c, context, token) =>
                {
                    if(tokenHelper.LoginInfo.CurrentYear == c.Code)
                    {
                        context.AddFailure(translate.CurrentFiscalYearDeleteImpossible);
                    }
                    // A count of exactly one blocks deletion, which keeps at least one fiscal year
                    // in the system.
                    if(await unitOfWork.FiscalYearRepository.GetCountAsync() == 1)
                    {
                        context.AddFailure(translate.SystemMustHaveAtLeastOneCurrentFiscalYear_DeleteImpossible);
                    }
                    // The three link checks share one message, so a year used in both invoices and
                    // documents reports that message twice.
                    if (await unitOfWork.InvoiceRepository.HasLinkFiscalYearAsync(c.Code))
                    {
                        context.AddFailure(translate.FiscalYearHasAlreadyBeenUsed_DeleteImpossible);
                    }
                    if (await unitOfWork.TreasuryDocumentRepository.HasLinkFiscalYearAsync(c.Code))
                    {
                        context.AddFailure(translate.FiscalYearHasAlreadyBeenUsed_DeleteImpossible);
                    }
                    if (await unitOfWork.DocumentRepository.HasLinkFiscalYearAsync(c.Code))
                    {
                        context.AddFailure(translate.FiscalYearHasAlreadyBeenUsed_DeleteImpossible);
                    }
                });
            });
        }
    }
}
