/*
 * Replaces a zone by building a new Zone entity from the request, including its code and points,
 * and passing it to the zone repository's update. The existing record is not read first, so every
 * field in the request becomes the zone's new state. A translated message is returned with true.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Zone;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.ZoneAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Zone.Commands;

public class UpdateZoneCommand : ZoneParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Identifies the zone to replace. It is the only field this command adds to the shared zone
    /// parameters.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class UpdateZoneCommandHandler : IRequestHandler<UpdateZoneCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateZoneCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateZoneCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Built the same way as in the create command, with the code passed to the constructor as
        // well.
        var entity = new RENNOTIA.Valtelix.Domain.Entities.Sale.ZoneAggregate.Zone(
            name: request.Name,
            shippingCost: request.ShippingCost,
            courierShare: request.CourierShare,
            courierShareIsPercent: request.CourierShareIsPercent,
            summary: request.Summary,
            parentCode: request.ParentCode,
            isActive: request.IsActive,
            code: request.Code);

        // Points are re-added in request order. With a null list the entity carries no points, and
        // the repository's update decides what that means for the stored ones.
        if (request.Points is not null)
        {
            foreach (var point in request.Points)
            {
                entity.AddPoint(point.Lat, point.Lng);
            }
        }

        await unitOfWork.ZoneRepository.UpdateAsync(entity);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("محله با موفقیت ویرایش شد")
        };
    }
}
