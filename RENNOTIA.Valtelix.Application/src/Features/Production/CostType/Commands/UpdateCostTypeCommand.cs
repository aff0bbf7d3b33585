/*
 * Updates an existing cost type. The command adds the target Code to the CostTypeParamDto fields.
 * The handler builds a CostType entity from those fields, saves it through the repository, logs an
 * "Edit" entry keyed by the code, and returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.CostType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.CostType.Commands;

public class UpdateCostTypeCommand : CostTypeParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Identifies the record to update; it is the last argument given to the entity constructor.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class UpdateCostTypeCommandHandler : IRequestHandler<UpdateCostTypeCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;


    public UpdateCostTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    
    public async Task<BaseCommandResponse<bool>> Handle(UpdateCostTypeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The entity is built fresh from the request rather than loaded first. The update
        // therefore carries exactly the request's values, including any left unset.
        var entity = new Domain.Entities.Production.CostType(request.Name,request.SubsidiaryAccountCode,request.DetailAccountCode,
            request.CostCenterAccountCode, request.ProjectAccountCode, request.Summary, request.Code);

        // Saving comes before logging, so a failed update leaves no "Edit" entry.
        await unitOfWork.CostTypeRepository.UpdateAsync(entity);

        await unitOfWork.CostTypeRepository.InsertLogAsync("ویرایش نوع هزینه خدمات تولید" ,"Edit", request.Code.ToString());

        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("نوع هزینه خدمات با موفقیت ویرایش شد") };
    }
}
