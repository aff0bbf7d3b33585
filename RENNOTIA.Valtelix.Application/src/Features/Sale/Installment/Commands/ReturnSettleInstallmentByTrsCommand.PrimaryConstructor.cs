/*
 * Reverses installment settlements recorded by treasury documents. It loads the headers for the
 * given serials. For each header it removes entries by the codes of the articles in that header's
 * accounting document. Then it sends one command that deletes the treasury documents. All
 * repository calls share the single unit of work fetched at the start.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Installment.Commands;

public class ReturnSettleInstallmentByTrsCommand :
    IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> TrsDocumentSerials { get; set; } = [];
}

internal sealed class ReturnSettleInstallmentByTrsCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator,
    ITranslate translate
) : IRequestHandler<ReturnSettleInstallmentByTrsCommand, BaseCommandResponse<bool>>
{
    readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    readonly IMediator _mediator = mediator;
    readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(ReturnSettleInstallmentByTrsCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Only headers returned here get their articles removed. The delete command below still
        // receives the full serial list from the request.
        var trss = await unitOfWork.TreasuryDocumentRepository.GetAllHeaderAsync(
            request.TrsDocumentSerials
        );

        foreach (var trs in trss)
        {
            // Articles are found by the accounting document number and fiscal year stored on the
            // treasury header. The first argument is passed as null.
            var articles = await unitOfWork.DocumentRepository.GetArticlesLiteAsync(
                null,
                trs.AccDocumentNumber,
                trs.FiscalYear
            );

            await unitOfWork.DocumentRepository.DeleteByCreditArticleAsync(articles.Select(x => x.Code));
        }

        // The treasury deletion runs only after every header's articles have been handled, and it
        // is marked as requested by the GheyasSale module.
        await _mediator.Send(new DeleteTrsDocumentCommand
        {
            RequesterSystem = SystemModule.GheyasSale,
            Serials = request.TrsDocumentSerials
        }, cancellationToken);

        // The translated success message is returned no matter how many documents were processed,
        // including none.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("عملیات برگشت از تسویه با موفقیت انجام شد")
        };
    }
}
