/*
 * Deletes a production order by serial. The handler deletes through the order repository, writes a
 * "Del" log entry keyed by the serial, and returns Data true with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

public class DeleteOrderCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get; set; }
}

internal sealed class DeleteOrderCommandHandler : IRequestHandler<DeleteOrderCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext; private ITranslate _translate;
    public DeleteOrderCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) {
        this._unitOfWorkContext = unitOfWorkContext;
        this._translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteOrderCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork uof = _unitOfWorkContext.GetUnitOfWork();

        await uof.OrderRepository.DeleteAsync(request.Serial);
        // The log is written after the delete, so it is not written if DeleteAsync throws.
        await uof.OrderRepository.InsertLogAsync(_translate.GetValue("حذف کارت تولید"), "Del", request.Serial.ToString());

        // Data is true whenever the handler returns; a failure can only surface as an exception.
        return new BaseCommandResponse<bool>() { Data = true ,Message = _translate.GetValue("کارت تولید با موفقیت حذف شد")};
    }
}
