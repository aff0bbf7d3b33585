/*
 * Creates a cash desk. When the request carries no detail account code, the handler first sends
 * CreateDetailAccountCommand through MediatR with the desk name, group and currency. It writes the
 * returned code back onto the request, builds the CashDesk entity and inserts it through the unit
 * of work. The detail account is created before the desk, so the new desk can reference it. The
 * response carries the entity's code and a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Commands
{
    public class CreateCashDeskCommand : CashDeskParamDto, IRequest<BaseCommandResponse<long>>
    {
        /// <summary>
        /// Optional desk code, passed as the last constructor argument.
        /// </summary>
        public long? Code { get; set; }
        /// <summary>
        /// CurrencyTypeCode and DetailAccountGroupCode are read only when a new detail account is
        /// created. Missing values become 0 through GetValueOrDefault.
        /// </summary>
        public long? CurrencyTypeCode { get; set; }
        public long? DetailAccountGroupCode { get; set; }
        public long? DetailAccountCode { get; set; }
    }

    internal sealed class CreateCashDeskCommandHandler : IRequestHandler<CreateCashDeskCommand, BaseCommandResponse<long>>
    {

        IUnitOfWorkContext _unitOfWorkContext;
        ITranslate _translate;
        IMediator _mediator;

        public CreateCashDeskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateCashDeskCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // A supplied DetailAccountCode links the desk to an existing account and skips account
            // creation.
            if (!request.DetailAccountCode.HasValue)
            {
                DetailAccountDto detailAccount = (await _mediator.Send(new CreateDetailAccountCommand
                {
                    Name = request.Name,
                    GroupCode = request.DetailAccountGroupCode.GetValueOrDefault(),
                    CurrencyTypeCode = request.CurrencyTypeCode.GetValueOrDefault()
                }, cancellationToken)).Data;

                // Overwriting the request field lets the single constructor call below serve both
                // paths.
                request.DetailAccountCode = detailAccount.Code;
            }

            // A missing TypeCode becomes 1.
            var entity = new Domain.Entities.Treasury.CashDeskAggregate.CashDesk(request.Name, request.DetailAccountCode, request.ChequeSubsidiaryAccountCode, request.BouncedChequeSubsidiaryAccountCode, request.CashSubsidiaryAccountCode, request.GuaranteeSubsidiaryAccountCode, request.TypeCode.GetValueOrDefault(1), request.IsAllUserCredit, request.IsActive, request.Summary, request.Users, request.Code);
            await unitOfWork.CashDeskRepository.InsertAsync(entity);
            return new BaseCommandResponse<long>()
            {
                Data = entity.Code,
                Message = _translate.GetValue("صندوق خزانه با موفقیت ثبت شد")
            };
        }
    }
}
