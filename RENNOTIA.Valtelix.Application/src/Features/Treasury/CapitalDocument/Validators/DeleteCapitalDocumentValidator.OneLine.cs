/*
 * Blocks deletion of capital documents that are confirmed or already have an accounting document.
 * After checking that serials were given, it loads each document's lite record and adds a failure
 * for each offending serial.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Validators;

public class DeleteCapitalDocumentValidator:AbstractValidator<DeleteCapitalDocumentCommand>
{
    public DeleteCapitalDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Serials).NotEmpty().WithMessage(translate.SerialDocumentNotEnteredCorrectly)
            .CustomAsync(async (serials, context, token) =>
            {
                // A serial with no matching record is absent from the result and so raises no
                // failure here.
                var result = await unitOfWork.CapitalDocumentRepository.GetAllLiteAsync(serials);

                foreach (var item in result)
                {
                    // Both checks run on every record, so one serial can be reported twice.
                    if (item.IsConfirmed)
                    {
                        context.AddFailure(string.Format(translate.Format_FundDocumentNumber_Confirmed_DeleteImpossible, item.Serial));
                    }

                    if (item.AccDocumentNumber.HasValue)
                    {
                        context.AddFailure(string.Format(translate.Format_FundDocumentNumber_HaseAccountDocument_DeleteImpossible, item.Serial));
                    }
                }

            });
    }
}
