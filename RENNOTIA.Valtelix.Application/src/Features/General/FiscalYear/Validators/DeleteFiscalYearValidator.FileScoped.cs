/*
 * Checks a fiscal-year delete command in two stages. The code must be non-empty, and the async
 * checks run only after that holds. Those checks reject three cases: deleting the logged-in user's
 * current year, deleting when only one fiscal year remains, and deleting a year that invoices,
 * treasury documents or documents already reference.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Validators;

#region DeleteFiscalYearValidator
public class DeleteFiscalYearValidator : AbstractValidator<DeleteFiscalYearCommand>
{
    public DeleteFiscalYearValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Cascade Stop together with DependentRules means an empty code reports only the
        // not-entered message and skips the repository queries.
        RuleFor(c => c.Code)
           .Cascade(CascadeMode.Stop)
           .NotEmpty().WithMessage(translate.FiscalYearNotEnterCorrectly)
           .DependentRules(() =>
           {
               RuleFor(c => c).CustomAsync(async (c, context, token) =>
               {
                   // Failures add up and none returns early. A year that is both current and
                   // linked to all three document kinds gets five messages, three of them
                   // identical.
                   if (tokenHelper.LoginInfo.CurrentYear == c.Code)
                       context.AddFailure(translate.CurrentFiscalYearDeleteImpossible);
                   // A count of exactly 1 blocks every delete, whichever code is asked for.
                   if (await unitOfWork.FiscalYearRepository.GetCountAsync() == 1)
                       context.AddFailure(translate.SystemMustHaveAtLeastOneCurrentFiscalYear_DeleteImpossible);
                   if (await unitOfWork.InvoiceRepository.HasLinkFiscalYearAsync(c.Code))
                       context.AddFailure(translate.FiscalYearHasAlreadyBeenUsed_DeleteImpossible);
                   if (await unitOfWork.TreasuryDocumentRepository.HasLinkFiscalYearAsync(c.Code))
                       context.AddFailure(translate.FiscalYearHasAlreadyBeenUsed_DeleteImpossible);
                   if (await unitOfWork.DocumentRepository.HasLinkFiscalYearAsync(c.Code))
                       context.AddFailure(translate.FiscalYearHasAlreadyBeenUsed_DeleteImpossible);
               });
           });
    }
}
#endregion
