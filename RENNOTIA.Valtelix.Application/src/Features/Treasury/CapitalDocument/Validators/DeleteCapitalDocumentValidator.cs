/*
 * Validates deleting capital documents. The serial list must be non-empty. Every document found
 * for those serials is then checked, and a confirmed document or one already carrying an
 * accounting number adds a failure naming its serial.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Validators;
public class DeleteCapitalDocumentValidator : AbstractValidator<DeleteCapitalDocumentCommand>
{
    public DeleteCapitalDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Serials)
            .NotEmpty()
            .WithMessage(translate.SerialDocumentNotEnteredCorrectly)
            .CustomAsync(async (serials, context, token) =>
            {
                // Serials that match no document yield nothing here and so add no failure.
                var documents = await unitOfWork.CapitalDocumentRepository.GetAllLiteAsync(serials);
                foreach (var document in documents)
                {
                    // The checks are independent and the loop never stops early. One document can
                    // add two failures, and every document found is reported.
                    if (document.IsConfirmed)
                        context.AddFailure(string.Format(translate.Format_FundDocumentNumber_Confirmed_DeleteImpossible, document.Serial));
                    if (document.AccDocumentNumber.HasValue)
                        context.AddFailure(string.Format(translate.Format_FundDocumentNumber_HaseAccountDocument_DeleteImpossible, document.Serial));
                }
            });
    }
}
