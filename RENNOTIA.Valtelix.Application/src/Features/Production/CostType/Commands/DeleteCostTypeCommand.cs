/*
 * Deletes a cost type by its code through MediatR. The handler removes the record through the
 * cost-type repository, writes a "Del" log entry keyed by the code, and returns true with a
 * translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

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

        // The delete runs before the log, so if DeleteAsync throws, no log entry is written and no
        // response is built.
        await unitOfWork.CostTypeRepository.DeleteAsync(request.Code);

        // The log description is passed untranslated, unlike the response message below.
        await unitOfWork.CostTypeRepository.InsertLogAsync("حذف نوع هزینه خدمات تولید" ,"Del", request.Code.ToString());

        return new BaseCommandResponse<bool> { Data = true,Message = _translate.GetValue("نوع هزینه خدمات با موفقیت حذف شد") };
    }
    
}
