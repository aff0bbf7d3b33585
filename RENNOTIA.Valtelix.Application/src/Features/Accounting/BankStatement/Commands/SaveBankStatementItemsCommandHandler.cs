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

        await AddBankStatementItemCommandHandler.SaveItemsAsync(unitOfWork, request.BankStatementCode, request.Items, fromDate);

        return new BaseCommandResponse<bool>
        {
            Message = translate.InsertBankTurnoverListWasSuccessful,
            Data = true,
        };
    }
}
