/*
 * Assigns cost prices to warehouse documents for one item code. When IsUpdateIn is set, incoming
 * documents up to ToDate for the given product codes are updated first. The factor header for the
 * item then decides the path: production documents get a production cost update, while others are
 * costed only if their stored prime cost is not positive, by FIFO or by average according to a
 * stored key-value setting. Every path ends with an edit log entry and a success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Rial.Commands;
public class UpdateRialCommand : IRequest<BaseCommandResponse<bool>>
{
    public long ItemCode { get; set; }

    public bool IsUpdateIn { get; set; }
    public IEnumerable<long> ProductCodes { get; set; }
    public DateTime? ToDate { get; set; }
}

internal sealed class UpdateRialCommandHandler : IRequestHandler<UpdateRialCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private ITranslate _translate;

    public UpdateRialCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateRialCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        //در سند انبار جدید که مشخصات قیمت تمام شده بر حسب نوع سند و نوع مشخصات فنی ذخیره شده سندی که ریالی می شود بر این اساس بروزرسانی می گردد
        if (request.IsUpdateIn)
        {
            // ToDate must be set whenever IsUpdateIn is true, because a null ToDate makes .Value
            // throw InvalidOperationException.
            await unitOfWork.WareHouseDocumentRepository.UpdatePrimeCostInAsync(request.ToDate!.Value, request.ProductCodes);
        }

        var factor = await unitOfWork.BaseFactorRepository.GetHeaderByItemCode(request.ItemCode);
        // UpdateRialValidator adds a failure when no factor header exists for the item code.
        if (factor.DocumentTypeParentCode == (int)Enums.WareHouse.DocumentTypeParent.Production)
        {
            await unitOfWork.WareHouseDocumentRepository.UpdatePrimeCostProductionAsync(request.ItemCode);
        }
        else
        {
            var primeCost = await unitOfWork.WareHouseDocumentRepository.GetPrimeCostByItemCodeAsync(request.ItemCode);
            // A positive prime cost is kept as it is; only zero or negative values are recomputed.
            if (primeCost <= 0)
            {
                var dataDb1 = await _mediator.Send(new GetKeyValueQuery() { Key = "AnbarReyaliType" }, default);
                // The setting value "1" selects FIFO, and any other value selects average cost.
                if (dataDb1.Data == "1")
                    await unitOfWork.WareHouseDocumentRepository.UpdatePrimeCostFifoAsync(request.ItemCode);
                else
                    await unitOfWork.WareHouseDocumentRepository.UpdatePrimeCostAvgAsync(request.ItemCode);
            }
        }

        await unitOfWork.BaseFactorRepository.InsertLogAsync(_translate.GetValue("ریالی کردن اسناد انبار"), "Edit", "");

        return new BaseCommandResponse<bool> { Message = _translate.GetValue("اسناد انبار با موفقیت ریالی شد") };
    }
}
