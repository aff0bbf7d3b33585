using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.CostType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.CostType.Commands;

/// <summary>
/// Creates a cost type from the fields in CostTypeParamDto and returns its new code.
/// </summary>
public class CreateCostTypeCommand : CostTypeParamDto, IRequest<BaseCommandResponse<long>>
{
    
}

internal sealed class CreateCostTypeCommandHandler : IRequestHandler<CreateCostTypeCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateCostTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    
    public async Task<BaseCommandResponse<long>> Handle(CreateCostTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Built without a code; the code is read from the entity only after the insert.
        var entity = new Domain.Entities.Production.CostType(request.Name,request.SubsidiaryAccountCode,request.DetailAccountCode,
            request.CostCenterAccountCode, request.ProjectAccountCode, request.Summary);

        await unitOfWork.CostTypeRepository.InsertAsync(entity);

        // The log must come after the insert, since it records entity.Code; the log text is passed
        // without translation.
        await unitOfWork.CostTypeRepository.InsertLogAsync("ایجاد نوع هزینه خدمات تولید" ,"Ins", entity.Code.ToString());

        return new BaseCommandResponse<long> { Data = entity.Code, Message = _translate.GetValue("نوع هزینه خدمات تولید با موفقیت ایجاد شد") };
    }
}
