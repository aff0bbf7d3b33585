using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands
{
    /// <summary>
    /// Deletes treasury documents by serial together with the accounting vouchers issued for them.
    /// The vouchers go first, through the accounting delete command, so that its own rules (state,
    /// issuing system, settled articles) can still refuse before any treasury document is removed.
    /// </summary>
    internal sealed class DeleteTrsDocumentCommandHandler : IRequestHandler<DeleteTrsDocumentCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly IMediator _mediator;

        public DeleteTrsDocumentCommandHandler(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate,
            IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteTrsDocumentCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var serials = request.Serials.Distinct().ToList();

            // A fiscal year of zero (callers that send none) reads the documents of any year.
            var documents = await unitOfWork.TreasuryDocumentRepository.GetAllHeaderAsync(serials, request.FiscalYear);

            var messages = new List<string>();

            // Vouchers are deleted per fiscal year, the one each treasury document was issued in.
            // They were issued with the treasury as issuing system (CreateTrsAccDocumentCommand), so
            // the treasury asks for their deletion whatever module asked for this one.
            var accDocuments = documents
                .Where(x => x.AccDocumentNumber > 0)
                .GroupBy(x => x.FiscalYear);

            foreach (var group in accDocuments)
            {
                var response = await _mediator.Send(new DeleteDocumentCommand
                {
                    Numbers = group.Select(x => x.AccDocumentNumber).Distinct().ToList(),
                    RequesterSystem = SystemModule.Trs,
                    DeleteAttachment = true,
                    FiscalYear = group.Key
                }, cancellationToken);

                messages.Add(response.Message);
            }

            await unitOfWork.TreasuryDocumentRepository.DeleteAsync(serials);

            foreach (var serial in serials)
            {
                await unitOfWork.TreasuryDocumentRepository.InsertLogAsync(_translate.DeleteTreasuryDocument, "Del", serial.ToString());
            }

            // The treasury notice comes first, then each voucher notice, joined with an HTML line
            // break as the create and edit handlers do.
            messages.Insert(0, string.Format(_translate.GetValue("اسناد خزانه به سریال های {0} حذف شد"), serials.Join(",")));

            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = messages.Join("<br />")
            };
        }
    }
}
