/*
 * Deletes a production cost type by its code. The handler removes the record through the cost-type
 * repository, writes a "Del" log entry for that code, and returns true with a translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.Production.CostType.Commands;

public class DeleteCostTypeCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteCostTypeCommandHandler : IRequestHandler<DeleteCostTypeCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public DeleteCostTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteCostTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The delete runs before the log entry, so a failing delete throws before anything is
        // logged.
        await unitOfWork.CostTypeRepository.DeleteAsync(request.Code);
        await unitOfWork.CostTypeRepository.InsertLogAsync("حذف نوع هزینه خدمات تولید", "Del", request.Code.ToString());


        // Data is true whenever both awaited calls complete. Nothing here checks that a record
        // with that code existed.
        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("نوع هزینه خدمات با موفقیت حذف شد") };
    }
}
