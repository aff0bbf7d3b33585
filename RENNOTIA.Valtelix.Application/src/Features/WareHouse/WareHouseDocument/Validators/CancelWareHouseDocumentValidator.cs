/*
 * Validates a cancel request for warehouse documents. It first requires at least one serial. It
 * then loads the header rows for all requested serials in the command's fiscal year with one
 * repository call and checks each requested serial against them. A serial fails if no header
 * matches it, or if its document is certained, has a TaxPayersId, is referenced by other
 * documents, or IsControled. Failures are collected rather than stopping at the first, so one
 * serial can add several messages.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Validators;

public class CancelWareHouseDocumentValidator : AbstractValidator<CancelWareHouseDocumentCommand>
{
    /// <summary>
    /// The unit of work is fetched once when the validator is built, and the async rule below
    /// reuses that same instance on every validation run.
    /// </summary>
    public CancelWareHouseDocumentValidator(IUnitOfWorkContext unitOfWorkContext,ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        #region NotEmpty

        RuleFor(c => c.Serials)
            .NotEmpty().WithMessage(translate.NoDocumentSelectedToDelete);

        #endregion

        #region CustomAsync

        // The rule targets the whole command because the lookup needs both Serials and FiscalYear.
        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                var documents = await unitOfWork.WareHouseDocumentRepository.GetHeaderLiteAsync(
                    serials: command.Serials,documentTypeCodes: null, fromDate: null, command.FiscalYear);

                foreach (var item in command.Serials)
                {
                    // Matching is by serial within the preloaded headers. If a serial appears
                    // twice in the command, it is checked twice and its messages repeat.
                    var document = documents.FirstOrDefault(x => x.Serial == item);

                    if (document == null)
                    {
                        context.AddFailure(string.Format(
                            translate.GetValue("سریال شماره {0} وجود ندارد"),
                            item));
                        // Skipping here is required because every later check reads the document's
                        // fields.
                        continue;
                    }

                    if (document.IsCertained)
                        context.AddFailure(string.Format(
                            translate.GetValue("{0} سریال شماره {1} در وضعیت قطعی قرار دارد امکان ابطال وجود ندارد"),
                            document.DocumentTypeName,
                            item));

                    if (document.TaxPayersId.IsNotEmpty())
                        context.AddFailure(string.Format(
                            translate.GetValue("{0} سریال شماره {1} در سامانه مودیان ثبت شده است. امکان ابطال وجود ندارد"),
                            document.DocumentTypeName,
                            item));

                    // This is one extra repository call per serial. It runs even when earlier
                    // checks for the same serial have already failed.
                    var referencedDocuments = await unitOfWork.WareHouseDocumentRepository.GetReferencedDocumentsAsync(item);
                    // The referencing serials fill the second placeholder. For example, if serial
                    // 5 is the basis of 7 and 9, both appear, separated by the shown separator.
                    if (referencedDocuments.Any())
                        context.AddFailure(string.Format(
                            translate.GetValue("سریال شماره {0} مبنای سریال شماره {1} است. امکان ابطال وجود ندارد"),
                            item,
                            referencedDocuments.Join(",")));

                    if (document.IsControled)
                        context.AddFailure(string.Format(
                            translate.GetValue("سریال شماره {0} در کنترل انبار شرکت کرده امکان ابطال وجود ندارد"),
                            item));
                }
            });

        #endregion
    }
}
