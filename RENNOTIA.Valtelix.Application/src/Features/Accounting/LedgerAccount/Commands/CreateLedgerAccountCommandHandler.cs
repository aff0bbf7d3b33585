/*
 * Handles creating a ledger account. The command's fields and its parent group account code go to
 * the LedgerAccount entity constructor, and the entity is inserted. A log entry tagged Ins is then
 * written with the code, and the response carries the entity's code and a message naming the
 * account.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Entities = RENNOTIA.Valtelix.Domain.Entities;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;

public class CreateLedgerAccountCommand : IRequest<BaseCommandResponse<long>>
{
    public long Code { get; set; }
    public long GroupAccountCode { get; set; }
    public string Name { get; set; }
    public string LatinName { get; set; }
    public int State { get; set; }
    public long? FinancialStatementCode { get; set; }
}

internal sealed class CreateLedgerAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<CreateLedgerAccountCommand, BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(CreateLedgerAccountCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var entity = new Entities.Accounting.LedgerAccount(request.Code, request.Name, request.LatinName, request.State,
            request.FinancialStatementCode, request.GroupAccountCode);

        await unitOfWork.LedgerAccountRepository.InsertAsync(entity);

        // The log is written after the insert, so the logged key is the code of the entity that
        // was just saved.
        await unitOfWork.LedgerAccountRepository
            .InsertLogAsync(translate.GetValue("ایجاد حساب کل جدید"), "Ins", entity.Code.ToString());

        // Data comes from entity.Code rather than request.Code, so the caller sees whatever code
        // the entity holds once it has been constructed and inserted.
        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = string.Format(translate.GetValue("حساب کل {0} با موفقیت ثبت شد"), request.Name)
        };
    }
}
