/*
 * Checks that a capital document can be posted to accounting. The serial must be non-empty, a
 * document with that serial must exist, it must be confirmed, and it must not already carry an
 * accounting document number.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Validators;

public class CreateCapitalAccDocumentValidator : AbstractValidator<CreateCapitalAccDocumentCommand>
{
    public CreateCapitalAccDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Serial).NotEmpty().WithMessage(translate.GetValue("سریال سند تنخواه وارد نشده است"))
            .CustomAsync(async (serial, context, token) =>
            {
                // The repository is queried with a one-element list. A missing document ends the
                // check early, because the later rules need a record to inspect.
                var result = await unitOfWork.CapitalDocumentRepository.GetAllLiteAsync(new List<long>() { serial });

                if (result.Any().Not())
                {
                    context.AddFailure(string.Format(translate.GetValue("سند تنخواه با سریال {0} وجود ندارد"), serial));
                    return;
                }

                var fundsDocument = result.First();

                if (fundsDocument.IsConfirmed.Not())
                {
                    context.AddFailure(string.Format(translate.Format_FundDocumentNumber_NotConfirm_InsertAccDocumentImpossible, serial));
                }

                // The unconfirmed check and the already-posted check are independent, so one
                // document can yield both failures.
                if (fundsDocument.AccDocumentNumber.HasValue)
                {
                    context.AddFailure(string.Format(translate.Format_FundDocumentNumber_HaseAccountDocument, serial));
                }

            });
    }
}
