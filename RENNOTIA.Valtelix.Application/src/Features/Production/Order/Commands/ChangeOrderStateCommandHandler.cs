/*
 * Marks the order given by Serial as certained or not, records an "Edit" log entry whose
 * translated text follows the chosen state, and answers with a translated success message. The
 * update and the log go through the same unit of work from the context.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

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
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The update runs first. If it throws, the await propagates the exception and the log call
        // below is never made.
        await unitOfWork.OrderRepository.UpdateCertainedStateAsync(request.Serial, request.IsCertained);

        // IsCertained picks between two log texts, each passed through _translate. The serial is
        // logged as its string form.
        await unitOfWork.OrderRepository.InsertLogAsync(request.IsCertained ? _translate.GetValue("تغییر وضعیت به قطعی") : _translate.GetValue("برگشت از قطعی"), "Edit", serial: request.Serial.ToString());

        // Data is true whenever this line is reached.
        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("تغییر وضعیت کارت تولید با موفقیت انجام شد") };
    }
}
