/*
 * Sets or clears an order's completed flag through the order repository, then writes an Edit log
 * entry keyed by the order serial, and returns true with a translated success message. Both
 * repository calls go through the same unit of work, in that order. Data is always true because
 * the handler has no failure branch, so any exception from the repository simply propagates to the
 * caller.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands
{
    public class ChangeOrderCompletedStateCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Serial { get; set; }

        public bool IsCompleted { get; set; }
    }

    internal sealed class ChangeOrderCompletedStateCommandHandler : IRequestHandler<ChangeOrderCompletedStateCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public ChangeOrderCompletedStateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<bool>> Handle(ChangeOrderCompletedStateCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // The flag is written exactly as given. Sending the value the order already has still
            // performs the update and still writes a log entry.
            await unitOfWork.OrderRepository.UpdateCompletedStateAsync(request.Serial, request.IsCompleted);

            await unitOfWork.OrderRepository.InsertLogAsync(request.IsCompleted ? _translate.GetValue("اعلام اتمام کارت تولید") : _translate.GetValue("برگشت از اتمام کارت تولید"), "Edit", request.Serial.ToString());
            
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("تغییر وضعیت اتمام کارت تولید با موفقیت انجام شد")
            };
        }
    }
}
