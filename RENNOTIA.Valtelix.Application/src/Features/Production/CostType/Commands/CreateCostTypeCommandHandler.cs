/*
 * Handles cost-type creation. It builds a new production CostType entity from the request's name,
 * four account codes and summary, then inserts it through the cost-type repository. It writes an
 * "Ins" log entry keyed by the entity's code and returns that code with a translated success
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.CostType;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.Production.CostType.Commands;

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
        // The last constructor argument, the code, is null here because a new record is being
        // created.
        var entity = new Domain.Entities.Production.CostType(request.Name, request.SubsidiaryAccountCode, request.DetailAccountCode, request.CostCenterAccountCode, request.ProjectAccountCode, request.Summary, null);
        await unitOfWork.CostTypeRepository.InsertAsync(entity);
        // The log runs after the insert and reads entity.Code at that point, so it records
        // whatever code the entity holds once inserted.
        await unitOfWork.CostTypeRepository.InsertLogAsync("ایجاد نوع هزینه خدمات تولید", "Ins", entity.Code.ToString());

        // The response is built directly rather than through a Success helper.
        return new BaseCommandResponse<long> { Data = entity.Code, Message = _translate.GetValue("نوع هزینه خدمات تولید با موفقیت ایجاد شد") };
    }
}
