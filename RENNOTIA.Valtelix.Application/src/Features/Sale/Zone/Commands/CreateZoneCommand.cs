/*
 * Creates a zone from the request's fields and polygon points and inserts it through the zone
 * repository of the current unit of work. The handler builds the domain Zone entity, adds the
 * points in the order they arrive, and inserts the entity. It returns the entity's code together
 * with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Zone;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.ZoneAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Zone.Commands;

/// <summary>
/// Inherits every zone field from ZoneParamDto and adds nothing, so the create and update commands
/// share one field set.
/// </summary>
public class CreateZoneCommand : ZoneParamDto, IRequest<BaseCommandResponse<long>>
{
}

internal sealed class CreateZoneCommandHandler : IRequestHandler<CreateZoneCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateZoneCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateZoneCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var entity = new RENNOTIA.Valtelix.Domain.Entities.Sale.ZoneAggregate.Zone(
            name: request.Name,
            shippingCost: request.ShippingCost,
            courierShare: request.CourierShare,
            courierShareIsPercent: request.CourierShareIsPercent,
            summary: request.Summary,
            parentCode: request.ParentCode,
            isActive: request.IsActive);

        // A null Points list is allowed and produces a zone with no points added.
        if (request.Points is not null)
        {
            foreach (var point in request.Points)
            {
                entity.AddPoint(point.Lat, point.Lng);
            }
        }

        // Data below reads entity.Code only after this insert has finished, so the response
        // carries whatever code the entity holds at that point.
        await unitOfWork.ZoneRepository.InsertAsync(entity);

        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue("محله با موفقیت ایجاد شد")
        };
    }
}
