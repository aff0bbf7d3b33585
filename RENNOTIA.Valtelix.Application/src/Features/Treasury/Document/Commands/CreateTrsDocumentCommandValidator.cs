/*
 * Validates a create request. The shared TreasuryDocumentCommandValidator rules are pulled in
 * through Include, and one asynchronous check rejects a number already in use and enforces a
 * monthly document quota taken from the login info.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document.Validation;
using RENNOTIA.Valtelix.Application.Utils;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;

public sealed class CreateTrsDocumentCommandValidator : AbstractValidator<CreateTrsDocumentCommand>
{
    public CreateTrsDocumentCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

        Include(new TreasuryDocumentCommandValidator(unitOfWorkContext, translate, tokenHelper));

        base.RuleFor((CreateTrsDocumentCommand c) => c)
            .CustomAsync(async (CreateTrsDocumentCommand c, ValidationContext<CreateTrsDocumentCommand> context, CancellationToken token) =>
            {
                // Duplicates are checked only when a number is supplied.
                if (c.Number.HasValue && await unitOfWork.TreasuryDocumentRepository.IsNumberExistsAsync(c.Number.Value, null))
                {
                    context.AddFailure(translate.DocumentNumberIsDuplicate);
                }
                // The month is the Persian calendar month holding the document date; with a
                // DpCountLimit of 50 and 50 documents already in that month, the request fails.
                // Both failures can be reported in one run.
                var (fromDate, toDate) = Tools.GetDateOfMonth(c.Date.GetPersianDate());
                if (await unitOfWork.TreasuryDocumentRepository.GetCountAsync(fromDate, toDate, null) >= tokenHelper.LoginInfo.DpCountLimit)
                {
                    context.AddFailure(translate.MaxDocCountLimit);
                }
            });
    }
}
