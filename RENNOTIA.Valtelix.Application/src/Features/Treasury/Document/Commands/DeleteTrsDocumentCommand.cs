/*
 * Defines a MediatR request to delete treasury documents by serial, and a FluentValidation
 * validator that decides whether the deletion may go ahead. The validator first requires a
 * non-empty serial list. One async rule then loads the document headers and queries several
 * repositories through a single unit of work, adding a failure for each blocking condition it
 * finds. Checks never stop at the first hit, so one result can list confirmed documents, item
 * links, sales-system links, linked document numbers and fund transfer request usage together.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands
{
    public class DeleteTrsDocumentCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Selects the documents to delete and keys every repository query in the validator.
        /// </summary>
        public IEnumerable<long> Serials { get; set; }
        /// <summary>
        /// Only SalesManagement turns on the sales-system link checks; null skips them, because a
        /// lifted enum comparison with null is false.
        /// </summary>
        public SystemModule? RequesterSystem { get; set; }
        public short FiscalYear { get; set; }

    }
    public sealed class DeleteTrsDocumentCommandValidator : AbstractValidator<DeleteTrsDocumentCommand>
    {
        public DeleteTrsDocumentCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            // The unit of work is fetched once when the validator is built and captured by the
            // async rule, so every validation run by this instance queries through it.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // An empty list still lets the custom rule below run, since FluentValidation evaluates
            // each rule independently by default.
            RuleFor(c => c.Serials).NotEmpty().WithMessage(translate.NoDocumentSelectedToDelete);
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                // If this returns null, the null-conditional guards below skip the confirmed and
                // item-link checks, while the later repository checks still run.
                var documents = await unitOfWork.TreasuryDocumentRepository.GetAllHeaderAsync(command.Serials, 0);
                // Where is deferred, so Any and the later Select each enumerate the headers; for
                // example, serials 10 and 12 both confirmed produce one failure naming both
                // serials.
                var confirmedDocuments = documents?.Where(x => x.IsConfirmed);
                if (confirmedDocuments != null && confirmedDocuments.Any())
                {
                    context.AddFailure(string.Format(translate.GetValue("اسناد خزانه به سریال های {0} در حالت تایید شده قرار دارد. امکان حذف وجود ندارد"), confirmedDocuments.Select(x => x.Serial).Join(",")));
                }
                if (documents != null)
                {
                    foreach (var document in documents)
                    {
                        // Runs one query per loaded document, keyed by that header's own Serial
                        // and FiscalYear, and each linked document adds its own failure.
                        var link = await unitOfWork.DocumentRepository.HasLinkTreasuryDocumentItemAsync(document.Serial, document.FiscalYear);
                        if (link)
                        {
                            context.AddFailure(string.Format(translate.GetValue("ریز سند خزانه به سریال {0} در تسویه کارتخوان استفاده شده امکان حذف وجود ندارد"), document.Serial));
                        }
                    }
                }
                if (command.RequesterSystem == Domain.Enums.SystemModule.SalesManagement)
                {
                    // Sale-system and POS links are queried separately, so both can add a failure
                    // for the same request.
                    var items = await unitOfWork.TreasuryDocumentRepository.GetLinkSaleSystemAsync(command.Serials);
                    if (items.IsNotEmpty())
                    {
                        context.AddFailure(string.Format(translate.GetValue("اسناد خزانه به سریال های {0} از سیستم خرید و فروش صادر شده. امکان حذف از سیستم خزانه وجود ندارد"), items.Join(",")));
                    }
                    var positems = await unitOfWork.TreasuryDocumentRepository.GetLinkSaleSystemPosAsync(command.Serials);
                    if (positems.IsNotEmpty())
                    {
                        context.AddFailure(string.Format(translate.GetValue("اسناد خزانه به سریال های {0} از سیستم خرید و فروش صادر شده. امکان حذف از سیستم خزانه وجود ندارد"), positems.Join(",")));
                    }
                }
                // This check and the fund transfer request check run for every requester system,
                // whatever failures came before.
                var linkItems = await unitOfWork.TreasuryDocumentRepository.GetLinkedDocumentNumbersAsync(command.Serials);
                if (linkItems.IsNotEmpty())
                {
                    context.AddFailure(string.Format(translate.GetValue("اسناد خزانه به سریال های {0} مبنای سند دیگری قرار گرفته. امکان حدف وجود ندارد"), linkItems.Join(",")));
                }
                var serials = await unitOfWork.FundTransferRequestRepository.GetTrsDocumentSerialsAsync(command.Serials, null);

                if (serials.Any())
                {
                    context.AddFailure(
                        string.Format(
                            translate.GetValue("اسناد خزانه به سریال های {0} در درخواست انتقال وجه استفاده شده اند. امکان حذف وجود ندارد"),
                            serials.Join(",")
                        )
                    );
                }
            });
        }


    }
}
