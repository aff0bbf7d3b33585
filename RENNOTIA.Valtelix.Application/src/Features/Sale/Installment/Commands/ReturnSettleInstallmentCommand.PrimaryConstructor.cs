/*
 * Reverses an installment settlement. The handler loads the installments matching the given debit
 * article codes and keeps their settlement treasury document serial lists. It then deletes the
 * accounting articles tied to those debit articles. Finally it sends one treasury document delete
 * command per serial list. The installments are read before the deletion runs.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Commands;

public class ReturnSettleInstallmentCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// These codes are joined with commas into the repository's selection criteria, so [12, 15]
    /// becomes "12,15".
    /// </summary>
    public IEnumerable<long> DebitAccArticleCodes { get; set; } = null!;
}

internal sealed class ReturnSettleInstallmentCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator,
    ITranslate translate) : IRequestHandler<ReturnSettleInstallmentCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(ReturnSettleInstallmentCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var installments = await unitOfWork.InvoiceRepository.GetAllInstallmentsAsync(
            selectionCriteria: request.DebitAccArticleCodes.Join(","));
        // Only installments with a non-empty serial string contribute, and each string holds a
        // comma-separated list of treasury document serials.
        var trsDocumentSerials = installments.Result.Where(x => x.SettlementTrsDocumentSerials.IsNotEmpty())
            .Select(x => x.SettlementTrsDocumentSerials);

        // delete accounting articles
        await unitOfWork.DocumentRepository.DeleteByDebitArticleAsync(request.DebitAccArticleCodes);

        foreach (var serial in trsDocumentSerials)
        {
            // Empty parts are dropped before conversion, so "101,102," yields the serials 101 and
            // 102.
            var trsSerials = serial.Split(",").Where(x => x.IsNotEmpty()).Select(x => x.ToLong());
            // Each settlement's serials are deleted in their own command, marked as requested by
            // the Sale module.
            await mediator.Send(new DeleteTrsDocumentCommand()
            {
                RequesterSystem = SystemModule.Sale,
                Serials = trsSerials
            }, cancellationToken);
        }

        // Returns true with a translated success message; nothing returned by the delete commands
        // is inspected.
        return new()
        {
            Data = true,
            Message = translate.GetValue("عملیات برگشت از تسویه با موفقیت انجام شد")
        };
    }
}
