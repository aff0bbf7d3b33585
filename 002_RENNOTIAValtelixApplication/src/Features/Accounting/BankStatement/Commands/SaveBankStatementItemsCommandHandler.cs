using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands;

/// <summary>
/// Saves a statement's rows from a start date onward: the stored rows from that date that the
/// request no longer holds are deleted, rows with a code are updated and the others inserted.
/// Rows before the start date stay. Without a start date the save begins at the statement's own
/// start date, as SaveBankStatementItemsValidator checks it; that validator also numbers the rows
/// after the kept ones.
/// </summary>
internal sealed class SaveBankStatementItemsCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<SaveBankStatementItemsCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(SaveBankStatementItemsCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var fromDate = request.StartDateLocal.IsNotEmpty()
            ? request.StartDateLocal.GetSystemDate()
            : (await unitOfWork.BankStatementRepository.GetAsync(request.BankStatementCode)).StartDate;

        var items = (await unitOfWork.BankStatementRepository.GetAllItemAsync(bankStatementCode: request.BankStatementCode)).Result;
        var removedCodes = items.Where(x => x.TrackingDate >= fromDate && !request.Items.Any(y => y.Code == x.Code))
            .Select(x => x.Code)
            .ToList();
        if (removedCodes.Any())
        {
            await unitOfWork.BankStatementRepository.DeleteItemAsync(removedCodes);
        }

        foreach (var model in request.Items)
        {
            var item = new Domain.Entities.Accounting.BankStatementItem(request.BankStatementCode, model.Index, model.TrackingDateLocal.GetSystemDate()!.Value, model.TrackingCode, model.Summary, model.Balance.ToLong(),
                model.Debit.ToLong(), model.Credit.ToLong(), model.Description, model.Code);

            if (model.Code is > 0)
            {
                await unitOfWork.BankStatementRepository.UpdateItemAsync(item);
            }
            else
            {
                await unitOfWork.BankStatementRepository.InsertItemAsync(item);
            }
        }

        return new BaseCommandResponse<bool>
        {
            Message = translate.InsertBankTurnoverListWasSuccessful,
            Data = true,
        };
    }
}
