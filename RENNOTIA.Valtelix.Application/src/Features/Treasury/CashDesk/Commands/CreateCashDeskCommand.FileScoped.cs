/*
 * Creates a cash desk. If no detail account code is supplied, it first sends
 * CreateDetailAccountCommand through MediatR with the desk name, group code and currency. It then
 * copies the new account's code back onto the request. Next it builds the CashDesk entity and
 * inserts it through the current unit of work's repository. The response returns the entity's Code
 * and a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CashDeskAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Commands;

/// <summary>
/// Adds an optional explicit Code and the currency, group and detail-account inputs to the shared
/// cash desk parameters.
/// </summary>
public class CreateCashDeskCommand : CashDeskParamDto, IRequest<BaseCommandResponse<long>>
{
    public long? Code { get; set; }

    public long? CurrencyTypeCode { get; set; }

    public long? DetailAccountGroupCode { get; set; }

    public long? DetailAccountCode { get; set; }
}

internal sealed class CreateCashDeskCommandHandler
    (IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator) : IRequestHandler<CreateCashDeskCommand, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate translate = translate;
    private readonly IMediator _mediator = mediator;

    public async Task<BaseCommandResponse<long>> Handle(CreateCashDeskCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        #region DetailAccountCode

        // Only a null code triggers account creation. A supplied value, even 0, is passed to the
        // entity as given.
        if (request.DetailAccountCode == null)
        {
            // GetValueOrDefault turns a missing group or currency code into 0 before the detail
            // account command is sent.
            var detailAccountResult = await _mediator.Send(new CreateDetailAccountCommand
            {
                Name = request.Name,
                GroupCode = request.DetailAccountGroupCode.GetValueOrDefault(),
                CurrencyTypeCode = request.CurrencyTypeCode.GetValueOrDefault()
            }, cancellationToken);

            // Data is cast to DetailAccountDto, and its Code is written into the request so the
            // entity below receives the new account.
            request.DetailAccountCode = ((DetailAccountDto)detailAccountResult.Data).Code;
        }

        #endregion
        // A missing TypeCode becomes 1, and request.Code, which may be null, is passed through
        // unchanged.
        var entity = new Domain.Entities.Treasury.CashDeskAggregate.CashDesk(
            request.Name, request.DetailAccountCode, request.ChequeSubsidiaryAccountCode,
            request.BouncedChequeSubsidiaryAccountCode, request.CashSubsidiaryAccountCode,
            request.GuaranteeSubsidiaryAccountCode, request.TypeCode ?? 1, request.IsAllUserCredit, request.IsActive,
            request.Summary, request.Users, request.Code);

        await unitOfWork.CashDeskRepository.InsertAsync(entity);

        // Data is read from entity.Code after InsertAsync has been awaited.
        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = translate.GetValue("صندوق خزانه با موفقیت ثبت شد")
        };
    }
}
