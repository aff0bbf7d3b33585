/*
 * Removes the settlement links between one source article line and a list of other lines. MediatR
 * routes the command to the handler, which gets a unit of work and makes one repository call per
 * listed code, ordering each pair by the source line's type. The calls run one at a time, in list
 * order.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Article.Commands;

public class DeleteSettleArticlesCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> SettledArticleCodes { get; set; }
    public long SourceArticleCode { get; set; }
    public DebitCreditType SourceArticleType { get; set; }

}

internal sealed class DeleteSettleArticlesCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate) : IRequestHandler<DeleteSettleArticlesCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(DeleteSettleArticlesCommand request,
                                                        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The repository always takes the debit code first. When the source is a credit line, each
        // listed code is treated as the debit side.
        foreach (var item in request.SettledArticleCodes)
        {
            // Example: for a credit source 7 with listed codes 3 and 4, the pairs are (3, 7) and
            // (4, 7). A debit source 7 gives (7, 3) and (7, 4). Any type other than Debit takes
            // the credit ordering.
            var articleCode = request.SourceArticleType == DebitCreditType.Debit ? request.SourceArticleCode : item;
            var settledArticleCode = request.SourceArticleType == DebitCreditType.Debit ? item : request.SourceArticleCode;

            await unitOfWork.DocumentRepository.DeleteSettleArticleAsync(articleCode, settledArticleCode);
        }

        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("حذف تسویه آرتیکل ها انجام شد") };
    }
}
