/*
 * Follows the same flow as the completed-state command, but for the order's certained flag: it
 * updates the flag through the repository, logs an Edit entry against the serial, then returns
 * true with a translated message. The log text is one of two translated strings chosen by
 * IsCertained, so the history records which direction the change went.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands
{

    public class ChangeOrderStateCommand : IRequest<BaseCommandResponse<bool>>
    {
        public bool IsCertained { get; set; }
        public long Serial { get; set; }
    }
    internal sealed class ChangeOrderStateCommandHandler : IRequestHandler<ChangeOrderStateCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public ChangeOrderStateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<bool>> Handle(ChangeOrderStateCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // No check of the current state is made first. Repeating the same value still updates
            // the order and logs an entry.
            await unitOfWork.OrderRepository.UpdateCertainedStateAsync(request.Serial, request.IsCertained);

            await unitOfWork.OrderRepository.InsertLogAsync(request.IsCertained ? _translate.GetValue("تغییر وضعیت به قطعی") : _translate.GetValue("برگشت از قطعی"), "Edit", request.Serial.ToString());
            
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("تغییر وضعیت کارت تولید با موفقیت انجام شد")
            };
        }
    }
}
