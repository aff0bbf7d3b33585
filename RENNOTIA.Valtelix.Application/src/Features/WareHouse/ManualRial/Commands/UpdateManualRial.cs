/*
 * Saves prime costs entered by hand for warehouse document rows. Each item names a row code and
 * its prime cost, and the handler writes the items one at a time through the warehouse document
 * repository before reporting success.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ManualRial;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ManualRial.Commands;

public class UpdateManualRialCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<UpdateManualRialParamDto> Items { get; set; }
}

internal sealed class UpdateManualRialCommandHandler : IRequestHandler<UpdateManualRialCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateManualRialCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateManualRialCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Each item gets one awaited call, in order. An exception stops the loop, so later items
        // are not written. An empty list makes no calls but still returns true, and a null list
        // throws here.
        foreach (var i in request.Items)
        {
            await unitOfWork.WareHouseDocumentRepository.UpdatePrimeCostAsync(i.Code, i.PrimeCost);
        }

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("ثبت ریالی انبار با موفقیت انجام شد")
        };
    }
}
