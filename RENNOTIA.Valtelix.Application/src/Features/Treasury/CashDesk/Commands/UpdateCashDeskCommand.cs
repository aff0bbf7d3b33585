/*
 * Updates a cash desk. It rebuilds a CashDesk entity from the request and hands it to the
 * repository's UpdateAsync. The stored desk is read first, so its old name, detail account code
 * and id, and currency are still available for the rename that follows through MediatR.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Commands
{
    public class UpdateCashDeskCommand : CashDeskParamDto, IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// UpdateCashDeskValidator requires this code to be non-zero and to belong to an existing
        /// desk.
        /// </summary>
        public long Code { get; set; }
    }

    internal sealed class UpdateCashDeskCommandHandler : IRequestHandler<UpdateCashDeskCommand, BaseCommandResponse<bool>>
    {
        IUnitOfWorkContext _unitOfWorkContext;
        ITranslate _translate;
        IMediator _mediator;    
        public UpdateCashDeskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
        }
        public async Task<BaseCommandResponse<bool>> Handle(UpdateCashDeskCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // This must be loaded before UpdateAsync, so the name comparison below sees the
            // previous name rather than the new one.
            var cashDesk = await unitOfWork.CashDeskRepository.GetAsync(request.Code);

            // No detail account is created here. The other request fields map onto the constructor
            // in the same order as in the create handler, and a missing TypeCode again becomes 1.
            var entity = new Domain.Entities.Treasury.CashDeskAggregate.CashDesk(request.Name, 0, request.ChequeSubsidiaryAccountCode, request.BouncedChequeSubsidiaryAccountCode, request.CashSubsidiaryAccountCode, request.GuaranteeSubsidiaryAccountCode, request.TypeCode.GetValueOrDefault(1), request.IsAllUserCredit, request.IsActive, request.Summary, request.Users, request.Code);
            await unitOfWork.CashDeskRepository.UpdateAsync(entity);

            // The linked detail account is renamed only when the desk name changed. Its currency
            // comes from the stored desk, not the request. A desk with no detail account has none
            // to rename.
            if (request.Name != cashDesk.Name && cashDesk.DetailAccountCode.HasValue)
            {
                // The result of the account update is not inspected, and its message does not
                // reach the response.
                await _mediator.Send(new UpdateDetailAccountCommand()
                {
                    Code = cashDesk.DetailAccountCode.Value,
                    Name = request.Name,
                    Id = cashDesk.DetailAccountId,
                    CurrencyTypeCode = cashDesk.CurrencyTypeCode,
                }, cancellationToken);
            }

            // Success is reported whether or not a rename was sent.
            return new BaseCommandResponse<bool>()
                {
                    Data = true,
                    Message = _translate.GetValue("صندوق خزانه با موفقیت ویرایش شد")
                };
        }
    }

}
