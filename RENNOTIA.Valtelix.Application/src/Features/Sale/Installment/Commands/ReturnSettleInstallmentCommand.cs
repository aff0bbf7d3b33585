/*
 * Undoes installment settlements starting from debit accounting article codes. The handler first
 * finds the matching installments, passing the codes as a comma-joined selection criterion. It
 * keeps the settlement treasury serial strings of those installments that have one. It then
 * deletes the records for the debit articles. Finally it sends a DeleteTrsDocumentCommand for each
 * installment's serials, and returns a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Commands;

public class ReturnSettleInstallmentCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Joined with commas for the installment lookup and passed unchanged to
    /// DeleteByDebitArticleAsync.
    /// </summary>
    public IEnumerable<long> DebitAccArticleCodes { get; set; }
}

internal sealed class ReturnSettleInstallmentCommandHandler : IRequestHandler<
    ReturnSettleInstallmentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;
    public ReturnSettleInstallmentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ReturnSettleInstallmentCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        //دریافت لیست قسط هایی که قبلا تسویه شده بودند
        var installmentResult =
            await unitOfWork.InvoiceRepository.GetAllInstallmentsAsync(null, null,
                null, null, null, request.DebitAccArticleCodes.Join(","));

        // Each value is a comma-separated string of serials, one string per installment.
        var settlementTrsDocumentSerials = installmentResult.Result
            .Where(x => x.SettlementTrsDocumentSerials.IsNotEmpty())
            .Select(x => x.SettlementTrsDocumentSerials);

        // Placed after the installment lookup, which uses the same codes to find what to clean up.
        await unitOfWork.DocumentRepository.DeleteByDebitArticleAsync(request.DebitAccArticleCodes);

        //حذف سند های دریافت
        foreach (var trsDocumentSerials in settlementTrsDocumentSerials)
        {
            // Empty pieces are dropped before conversion, so "12,15," yields 12 and 15.
            var trsSerials = trsDocumentSerials.Split(",")
                .Where(x => x.IsNotEmpty()).Select(x => x.ToLong());

            // One delete command per installment, so serials shared by several installments are
            // sent more than once.
            await _mediator.Send(new DeleteTrsDocumentCommand
            {
                RequesterSystem = SystemModule.Sale,
                Serials = trsSerials
            }, cancellationToken);
        }

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("عملیات برگشت از تسویه با موفقیت انجام شد")
        };
    }
}
