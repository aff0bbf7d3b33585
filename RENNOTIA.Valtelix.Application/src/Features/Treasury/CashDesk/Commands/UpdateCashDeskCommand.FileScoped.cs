/*
 * Updates a cash desk and keeps its linked detail account's name in step. It reads the stored desk
 * first and then passes a CashDesk entity built from the request to UpdateAsync. After that, only
 * when the name has changed and an account is linked, it sends UpdateDetailAccountCommand. That
 * command carries the stored account code, id and currency together with the new name.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CashDeskAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Commands;

public class UpdateCashDeskCommand : CashDeskParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }

}

internal sealed class UpdateCashDeskCommandHandler
    (IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator) : IRequestHandler<UpdateCashDeskCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate translate = translate;
    private readonly IMediator _mediator = mediator;

    public async Task<BaseCommandResponse<bool>> Handle(UpdateCashDeskCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Read before UpdateAsync so the old Name and the linked account's code, id and currency
        // are available for the comparison below.
        CashDeskDetailDto cashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.Code);

        #region entity
        // The detail account code is passed as 0, and a missing TypeCode becomes 1. Users and Code
        // come from the request unchanged.
        var entity = new Domain.Entities.Treasury.CashDeskAggregate.CashDesk(
            request.Name, 0, request.ChequeSubsidiaryAccountCode,
            request.BouncedChequeSubsidiaryAccountCode, request.CashSubsidiaryAccountCode,
            request.GuaranteeSubsidiaryAccountCode, request.TypeCode.GetValueOrDefault(1), request.IsAllUserCredit, request.IsActive, request.Summary,
            request.Users, request.Code);
        #endregion

        await unitOfWork.CashDeskRepository.UpdateAsync(entity);

        // Example: stored name A, requested name B and linked account 12 send a rename of account
        // 12 to B. Equal names or no linked account skip the call. The != comparison is ordinal
        // and case-sensitive.
        if (request.Name != cashDesk.Name && cashDesk.DetailAccountCode.HasValue)
            await _mediator.Send(new UpdateDetailAccountCommand
            {
                Code = cashDesk.DetailAccountCode.Value,
                Name = request.Name,
                Id = cashDesk.DetailAccountId,
                CurrencyTypeCode = cashDesk.CurrencyTypeCode,
            }, cancellationToken);

        // Data is true on every path that reaches here.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("صندوق خزانه با موفقیت ویرایش شد")
        };
    }
}
