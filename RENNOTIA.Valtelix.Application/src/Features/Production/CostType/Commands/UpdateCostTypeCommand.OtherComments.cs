/*
 * Updates an existing production cost type. The command takes the editable fields from
 * CostTypeParamDto and adds the record's Code. The handler rebuilds a full CostType entity from
 * them and passes it to the repository's UpdateAsync. It then writes an "Edit" log entry for the
 * code and returns true with a translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.CostType;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Domain.Entities.Production;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.Production.CostType.Commands;

/// <summary>
/// Inherits the name, the account codes and the summary; only Code is declared here.
/// </summary>
public class UpdateCostTypeCommand : CostTypeParamDto, IRequest<BaseCommandResponse<bool>>
{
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

        // Same constructor as in creation, but the request's Code is passed as the last argument.
        // The entity therefore carries the identity of the record to update.
        var entity = new Domain.Entities.Production.CostType(request.Name, request.SubsidiaryAccountCode, request.DetailAccountCode, request.CostCenterAccountCode, request.ProjectAccountCode, request.Summary, request.Code);

        await unitOfWork.CostTypeRepository.UpdateAsync(entity);
        await unitOfWork.CostTypeRepository.InsertLogAsync("ویرایش نوع هزینه خدمات تولید", "Edit", request.Code.ToString());

        // Data is true whenever the update and the log calls complete without throwing.
        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("نوع هزینه خدمات با موفقیت ویرایش شد") };

    }
}
