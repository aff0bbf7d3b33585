/*
 * Writes a batch of prime cost values through the warehouse document repository, making one call
 * per item, and then answers with a translated success message. The handler gets the unit of work
 * from the context on each request, so nothing is held between calls.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ManualRial;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ManualRial.Commands;

/// <summary>
/// IsUpdateSumPrice applies alike to every item in the batch.
/// </summary>
public class UpdateManualRialCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Each item supplies the Code and PrimeCost passed straight to the repository.
    /// </summary>
    public required IEnumerable<UpdateManualRialParamDto> Items { set; get; }
    public required bool IsUpdateSumPrice { set; get; }
}

internal sealed class UpdateManualRialCommandHandler : IRequestHandler<UpdateManualRialCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;

    public UpdateManualRialCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateManualRialCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Items are written one at a time in request order. An empty list writes nothing and still
        // reports success.
        foreach (var item in request.Items)
        {
            // An exception from any call ends the loop, so later items are not sent and no
            // response is built.
            await unitOfWork.WareHouseDocumentRepository.UpdatePrimeCostAsync(item.Code, item.PrimeCost, request.IsUpdateSumPrice);
        }
        // Data is always true once the loop finishes; nothing is read back to confirm the writes.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("ثبت ریالی انبار با موفقیت انجام شد")
        };
    }
}
