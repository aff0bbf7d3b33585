/*
 * Undoes installment settlements starting from treasury document serials. The handler loads the
 * headers of those treasury documents and, for each one, reads the articles of its linked
 * accounting document (by document number and fiscal year). It then deletes the accounting records
 * tied to those article codes as credit articles. Only after the loop does it send one
 * DeleteTrsDocumentCommand for all the serials, marked as coming from the Sale module. A
 * translated success message is returned once these steps finish without throwing.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Commands;

public class ReturnSettleInstallmentByTrsCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// The same list is used twice: to look up the headers and, unchanged, as the serials of the
    /// delete command.
    /// </summary>
    public IEnumerable<long> TrsDocumentSerials { get; set; }
}

internal sealed class ReturnSettleInstallmentByTrsCommandHandler : IRequestHandler<
    ReturnSettleInstallmentByTrsCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;
    public ReturnSettleInstallmentByTrsCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ReturnSettleInstallmentByTrsCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var trsDocumentResult = await unitOfWork.TreasuryDocumentRepository.GetAllHeaderAsync(
            request.TrsDocumentSerials);

        foreach (var trsDocument in trsDocumentResult)
        {
            // The first argument is left null; the header supplies the accounting document number
            // and fiscal year.
            var articles = await unitOfWork.DocumentRepository.GetArticlesLiteAsync(null,
                trsDocument.AccDocumentNumber, trsDocument.FiscalYear);

            // One delete call per treasury document, covering the codes of all its articles at
            // once.
            await unitOfWork.DocumentRepository.DeleteByCreditArticleAsync(articles.Select(x => x.Code));
        }

        // Runs after all article deletions, while the header lookups are already done; the
        // response of this send is not examined.
        await _mediator.Send(new DeleteTrsDocumentCommand
        {
            RequesterSystem = SystemModule.Sale,
            Serials = request.TrsDocumentSerials
        }, cancellationToken);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("عملیات برگشت از تسویه با موفقیت انجام شد"),
        };
    }
}
