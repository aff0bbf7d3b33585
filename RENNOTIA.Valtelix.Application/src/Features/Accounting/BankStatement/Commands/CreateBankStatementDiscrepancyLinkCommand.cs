/*
 * Links accounting articles and bank statement lines as one discrepancy match. The handler writes
 * a link row for each article code through the document repository, then one for each statement
 * item code through the bank statement repository. The code read back from each inserted link is
 * carried into the next row. Finally it logs the action against the statement code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands;

public class CreateBankStatementDiscrepancyLinkCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> ArticleCodes { get; set; }
    public IEnumerable<long> BankStatementItemCodes { get; set; }
    public bool IsTwoWay { get; set; }

    /// <summary>
    /// Used here only to tag the log entry.
    /// </summary>
    public long BankStatementCode { get; set; }
}

internal sealed class CreateBankStatementDiscrepancyLinkCommandHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<CreateBankStatementDiscrepancyLinkCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(CreateBankStatementDiscrepancyLinkCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Read once, so every row of this match carries the same timestamp.
        var date = DateTime.Now;

        // The articles and statement lines matched together share one link code: the first row
        // written takes a new code and the others are written under it.
        long linkCode = 0;
        // A null list counts as empty. With both lists empty, no row is written, but the log entry
        // still is.
        foreach (var articleCode in request.ArticleCodes ?? [])
        {
            var link = new DocumentBankStatementLink(articleCode, date, linkCode, true);
            await unitOfWork.DocumentRepository.InsertBankDiscrepancyLinkAsync(link);
            linkCode = link.Code;
        }

        foreach (var itemCode in request.BankStatementItemCodes ?? [])
        {
            // The last argument is false here and true for article rows. That flag is the only
            // difference between the two kinds of row.
            var link = new DocumentBankStatementLink(itemCode, date, linkCode, false);
            await unitOfWork.BankStatementRepository.InsertDiscrepancyLinkAsync(link);
            linkCode = link.Code;
        }

        await unitOfWork.BankStatementRepository.InsertLogAsync("ایجاد ارتباط مغایرت بانکی", "Ins", request.BankStatementCode.ToString());

        return new BaseCommandResponse<bool> { Data = true };
    }
}
