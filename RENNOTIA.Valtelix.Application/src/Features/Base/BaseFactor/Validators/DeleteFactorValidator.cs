/*
 * Checks a DeleteFactorCommand before its documents are removed. One rule requires at least one
 * serial. An async rule runs only when serials exist: it loads the headers for all serials and the
 * fiscal year in one repository call, then checks each serial in turn. It adds a translated
 * failure for every blocking condition rather than stopping at the first.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using Utils;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Validators;

public class DeleteFactorValidator : AbstractValidator<DeleteFactorCommand>
{
    public DeleteFactorValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is fetched once at construction and captured by the async rule.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Serials)
            .NotEmpty()
            .WithMessage(translate.GetValue("هیچ سندی برای حذف یا ویرایش انتخاب نشده است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var documents = await unitOfWork.BaseFactorRepository
                .GetHeaderAsync(command.Serials, command.FiscalYear);

            foreach (var serial in command.Serials)
            {
                // Headers are matched by serial. A serial with no header gets one failure and
                // skips the remaining checks, since they all need the document.
                var document = documents.FirstOrDefault(x => x.Serial == serial);

                if (document == null)
                {
                    context.AddFailure(string.Format(
                        translate.GetValue("سریال شماره {0} وجود ندارد"), serial));
                    continue;
                }

                // None of these checks uses continue, so one document can produce several failures
                // in the same run.
                if (document.IsCertained)
                {
                    context.AddFailure(string.Format(
                        translate.GetValue("{0} سریال شماره {1} در وضعیت قطعی قرار دارد امکان حذف یا ویرایش وجود ندارد"),
                        document.DocumentTypeName,
                        serial));
                }

                if (document.PosCashDeskCode != null)
                {
                    context.AddFailure(string.Format(
                        translate.GetValue("{0} سریال شماره {1} از سیستم فروشگاهی صادر شده امکان حذف سند فروشگاهی وجود ندارد"),
                        document.DocumentTypeName,
                        serial));
                }

                if (document.TaxPayersId.IsNotEmpty())
                {
                    context.AddFailure(string.Format(
                        translate.GetValue("امکان حذف فاکتور سریال {0} وجود ندارد، فاکتور در سامانه مالیاتی ثبت شده است"),
                        serial));
                }

                // Each serial costs two more repository calls, here and in HasInDocumentAsync, so
                // the cost grows with the number of serials.
                var referenced = await unitOfWork.BaseFactorRepository
                    .GetReferencedDocumentSerialsAsync(serial, command.FiscalYear);

                if (referenced.Any())
                {
                    // The referencing serials are joined with commas in the message. For example,
                    // serials 12 and 15 give "12,15".
                    context.AddFailure(string.Format(
                        translate.GetValue("سریال فاکتور {0} مبنای سریال فاکتور {1} است. امکان حذف یا ویرایش وجود ندارد"),
                        serial,
                        referenced.Join(",")));
                }

                if (document.DocumentTypeParentCode == (int)DocumentTypeParent.TaxPayersCorrection)
                {
                    context.AddFailure(string.Format(
                        translate.GetValue("فاکتور اصلاحی شماره سریال {0} برای ارسال به سامانه مودیان ثبت شده امکان حذف آن وجود ندارد"),
                        serial));
                }

                if (await unitOfWork.BaseFactorRepository.HasInDocumentAsync(serial, command.FiscalYear))
                {
                    context.AddFailure(string.Format(
                        translate.GetValue("فاکتور شماره سریال {0} دارای اعلامیه تولید است امکان حذف آن وجود ندارد"),
                        serial));
                }
            }
        }).When(c => c.Serials?.Any() == true);
    }
}
