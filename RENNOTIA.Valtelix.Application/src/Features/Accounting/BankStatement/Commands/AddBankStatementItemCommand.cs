/*
 * Saves a bank statement's rows from a request in one pass: the handler turns the optional start
 * date into a system date and hands the rows to SaveItemsAsync, which deletes dropped rows,
 * updates rows that carry a code and inserts the rest. The reply carries a translated success
 * message and true. The rows' Index values reach this handler already renumbered by the command's
 * validator.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands;
public class AddBankStatementItemCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<BankStatementItemParamDto> Items { get; set; }
    public long BankStatementCode { get; set; }
    /// <summary>
    /// Optional local start date; only stored rows dated on or after it can be deleted by this
    /// command.
    /// </summary>
    public string? StartDateLocal { get; set; }
}

internal sealed class AddBankStatementItemCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<AddBankStatementItemCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(AddBankStatementItemCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await SaveItemsAsync(unitOfWork, request.BankStatementCode, request.Items, request.StartDateLocal.GetSystemDate());

        return new BaseCommandResponse<bool>
        {
            Message = _translate.InsertBankTurnoverListWasSuccessful,
            Data = true,
        };
    }

    /// <summary>
    /// Shared with SaveBankStatementItemsCommandHandler: deletes the statement's stored rows on or
    /// after fromDate that the given rows no longer hold, then updates the rows with a code and
    /// inserts the others.
    /// </summary>
    internal static async Task SaveItemsAsync(IUnitOfWork unitOfWork, long bankStatementCode, IEnumerable<BankStatementItemParamDto> requestItems, DateTime? fromDate)
    {
        // Loads every stored row of the statement, with no date bounds, so that deletion can
        // compare against the full set.
        var items = (await unitOfWork.BankStatementRepository.GetAllItemAsync(null, null, bankStatementCode)).Result;

        var oldRowsCodes = new List<long>();
        if (requestItems.Any())
        {
            // A stored row is deleted when no request row has its code and it falls on or after
            // fromDate. If fromDate is null, the lifted comparison is false, so nothing is
            // deleted.
            oldRowsCodes = items.Where(x => !requestItems.Any(y => y.Code == x.Code) && x.TrackingDate >= fromDate).Select(x => x.Code).ToList();
        }
        else
        {
            // An empty row list deletes every stored row from fromDate on.
            oldRowsCodes = items.Where(x => x.TrackingDate >= fromDate).Select(x => x.Code).ToList();
        }

        if (oldRowsCodes.Any())
        {
            await unitOfWork.BankStatementRepository.DeleteItemAsync(oldRowsCodes);
        }


        foreach (var model in requestItems)
        {
            // The null-forgiving Value throws if the row's local date does not convert to a system
            // date.
            var bankStatement = new Domain.Entities.Accounting.BankStatementItem(bankStatementCode, model.Index, model.TrackingDateLocal.GetSystemDate()!.Value, model.TrackingCode, model.Summary, model.Balance.ToLong(),
                model.Debit.ToLong(), model.Credit.ToLong(), model.Description, model.Code);

            // A null, zero or negative code goes to insert; for example, code 15 updates row 15
            // and code 0 adds a new row.
            if (model.Code is > 0)
            {
                await unitOfWork.BankStatementRepository.UpdateItemAsync(bankStatement);
            }
            else
            {
                await unitOfWork.BankStatementRepository.InsertItemAsync(bankStatement);
            }
        }
    }
}
