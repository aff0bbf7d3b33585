using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Commands
{
    /// <summary>
    /// Replaces the instalments of an invoice: they are the debit rows of the invoice's accounting
    /// document, so the invoice header gives that document and the rows are sent as its new
    /// instalment rows, in the invoice's currency.
    /// </summary>
    internal sealed class UpdateInstallmentCommandHandler : IRequestHandler<UpdateInstallmentCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;
        private readonly ITranslate _translate;

        public UpdateInstallmentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateInstallmentCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var header = (await unitOfWork.BaseFactorRepository.GetHeaderAsync([request.FactorSerial], request.FiscalYear)).FirstOrDefault();

            if (header?.AccDocumentNumber == null)
                return BaseCommandResponse<bool>.Failure(_translate.GetValue("فاکتور سند حسابداری ندارد"));

            var index = 0;
            var items = (request.Installments ?? []).Select(x => new DocumentItemParamDto
            {
                Index = ++index,
                Code = x.AccArticleCode,
                Debit = x.Amount,
                TrackingDate = x.DateLocal,
                CurrencyTypeCode = header.CurrencyTypeCode,
                CurrencyRate = header.CurrencyRate,
                Summary = _translate.GetValue("ثبت اقساط")
            }).ToList();

            return await _mediator.Send(new UpdateInstallmentDocumentCommand
            {
                Number = header.AccDocumentNumber.Value,
                FiscalYear = request.FiscalYear,
                Installments = items
            }, cancellationToken);
        }
    }
}
