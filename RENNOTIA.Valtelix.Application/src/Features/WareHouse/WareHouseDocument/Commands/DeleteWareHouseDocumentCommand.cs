/*
 * Deletes warehouse documents by serial. The validator first checks every requested serial: it
 * must exist, must not be IsCertained, must not come from a store system, must have no TaxPayersId
 * and must not be referenced by other documents. The handler then widens the selection with the
 * partner of each transfer-in or transfer-out document. It clears handling links and tax info and
 * deletes the warehouse documents. Finally, through the mediator, it deletes linked treasury
 * documents or, for documents without one, linked accounting documents.
 */
using Microsoft.AspNetCore.Http;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands
{
    public class DeleteWareHouseDocumentCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// The handler may delete more documents than listed here, since transfer partners are
        /// added to the selection.
        /// </summary>
        public IEnumerable<long> Serials { get; set; }
    }

    internal sealed class DeleteWareHouseDocumentCommandHandler : IRequestHandler<DeleteWareHouseDocumentCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;
        private readonly ITranslate _translate;
        private readonly ITokenHelper _tokenHelper;

        public DeleteWareHouseDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext,
            IMediator mediator,
            ITranslate translate,
            ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
            _translate = translate;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteWareHouseDocumentCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Returns the requested headers plus their transfer partners, so every later step
            // covers both.
            var documents = await GetDocumnetsAsync(request.Serials);
            var serials = documents.Select(x => x.Serial);
            var trsDocumentSerials = documents.Where(x => x.TrsDocumentSerial != null).Select(x => x.TrsDocumentSerial.Value);
            // Only documents with an accounting number and no treasury serial are listed here.
            var accDocumentNumbers = documents.Where(x => x.TrsDocumentSerial == null && x.AccDocumentNumber != null).Select(x => x.AccDocumentNumber.Value);

            // Handling links and tax info are cleared before the warehouse documents are deleted;
            // the three LINQ queries above are deferred and re-run over documents each time they
            // are enumerated.
            await unitOfWork.WareHouseHandlingRepository.UnLinkAdditionalWareHouseDocumentAsync(serials);
            await unitOfWork.WareHouseHandlingRepository.UnLinkDeductionWareHouseDocumentAsync(serials);
			await unitOfWork.InvoiceRepository.DeleteTaxInfoBySerialAsync(serials);
			
			await unitOfWork.WareHouseDocumentRepository.DeleteAsync(serials);

            // Linked treasury documents are deleted through their own command, tagged with
            // WareHouse as the requesting system.
            if (trsDocumentSerials.Any())
                await _mediator.Send(new DeleteTrsDocumentCommand
                {
                    RequesterSystem = SystemModule.WareHouse,
                    Serials = trsDocumentSerials
                });

            if (accDocumentNumbers.Any())
                await _mediator.Send(new DeleteDocumentCommand
                {
                    DeleteAttachment = true,
                    Numbers = accDocumentNumbers,
                    RequesterSystem = SystemModule.WareHouse
                });

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = string.Format(_translate.GetValue("اسناد به سریال های {0} حذف شدند"), documents.Select(x => x.Serial).Join(","))
            };
        }

        /// <summary>
        /// Each transfer partner is fetched with its own lookups inside the loop; partners added
        /// here are not expanded further, since the loop only walks the originally fetched headers.
        /// </summary>
        public async Task<IEnumerable<WareHouseDocumentHeaderLiteDto>> GetDocumnetsAsync(IEnumerable<long> serials)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var documents = await unitOfWork.WareHouseDocumentRepository.GetHeaderLiteAsync(serials);
            var transferDocument = new List<WareHouseDocumentHeaderLiteDto>();
            foreach (var doc in documents)
            {
              // For a transfer-in the matching transfer-out serial is looked up; the transfer-out
              // branch below mirrors it.
              if (doc.DocumentTypeParentCode == (int)Enums.WareHouse.DocumentTypeParent.WareHouseTransferIn)
              {
                var transferOutSerial = await unitOfWork.WareHouseDocumentRepository.GetWareHouseTransferOutAsync(doc.Serial);
                // A document with no partner (0), or a partner already in the selection, adds none.
                if (transferOutSerial > 0 && !documents.Any(x => x.Serial == transferOutSerial))
                    transferDocument.Add((await unitOfWork.WareHouseDocumentRepository.GetHeaderLiteAsync(new List<long> { transferOutSerial })).FirstOrDefault());

              }
              if (doc.DocumentTypeParentCode == (int)Enums.WareHouse.DocumentTypeParent.WareHouseTransferOut)
              {

                var transferInSerial = await unitOfWork.WareHouseDocumentRepository.GetWareHouseTransferInAsync(doc.Serial);
                if (transferInSerial > 0 && !documents.Any(x => x.Serial == transferInSerial))
                  transferDocument.Add((await unitOfWork.WareHouseDocumentRepository.GetHeaderLiteAsync(new List<long> { transferInSerial })).FirstOrDefault());

              }


            }

            if (transferDocument.Any())
            {
              // Concat appends partners after the requested headers, so the requested ones stay
              // first.
              documents = documents.Concat(transferDocument);

            }

            return documents;
        }

    }

    public sealed class DeleteWareHouseDocumentCommandValidator : AbstractValidator<DeleteWareHouseDocumentCommand>
    {
        public DeleteWareHouseDocumentCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            RuleFor(c => c.Serials).NotEmpty()
                .WithMessage(translate.NoDocumentSelectedToDelete);

            // Collects every failure for every serial in one pass rather than stopping at the
            // first, so a single response can list several blocked documents.
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                // Headers for all serials are fetched in one call, then matched by serial in the
                // loop.
                var documents = await unitOfWork.WareHouseDocumentRepository.GetHeaderLiteAsync(command.Serials);

                foreach (var item in command.Serials)
                {
                    var doc = documents.FirstOrDefault(x => x.Serial == item);
                    // A missing serial adds one failure and skips the other checks, which need its
                    // header.
                    if (doc == null)
                    {
                        context.AddFailure(string.Format(translate.GetValue("سریال شماره {0} وجود ندارد"), item));
                        continue;
                    }



                    // The checks below do not stop one another, so one document can add up to four
                    // failures.
                    if (doc.IsCertained)
                        context.AddFailure(string.Format(translate.Format_SerialNumber_IsDefinitive_EditDeleteImpossible, doc.DocumentTypeName, item));

                    if (doc.PosSystemCode != null)
                        context.AddFailure(string.Format(translate.Format_SerialNumber_IssuedFromStoreSystem_DeleteImpossible, doc.DocumentTypeName, item));

                    if (doc.TaxPayersId.IsNotEmpty())
                        context.AddFailure(string.Format(translate.GetValue("امکان حذف فاکتور سریال {0} وجود ندارد، فاکتور در سامانه مالیاتی ثبت شده است"), item));


                    // برای مرجوعی هایی که از فاکتوری ثبت شده ایم
                    var referenceReturnSerialArray = await unitOfWork.WareHouseDocumentRepository.GetReferencedDocumentsAsync(item);
                    // Any document returned as referencing this serial blocks its deletion, and
                    // the failure lists those serials joined by commas, e.g. "31,32".
                    if (referenceReturnSerialArray.Any())
                        context.AddFailure(string.Format(translate.Format_SerialFactore_BaseOfSerialFactore_EditDeleteImpossible, item, referenceReturnSerialArray.Join(",")));
                }

            });

        }
    }
}
