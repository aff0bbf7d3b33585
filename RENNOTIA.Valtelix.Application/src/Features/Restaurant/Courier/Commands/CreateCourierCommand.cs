/*
 * Creates a courier from the fields CreateCourierCommand inherits from CourierParamDto. The
 * handler builds a Courier domain entity, inserts it through the courier repository and returns
 * its code with a translated success message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.CourierAggregate;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;

public class CreateCourierCommand : CourierParamDto, IRequest<BaseCommandResponse<short>>;

internal sealed class CreateCourierCommandHandler : IRequestHandler<CreateCourierCommand, BaseCommandResponse<short>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;

    public CreateCourierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<short>> Handle(CreateCourierCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The full namespace is needed because inside Features.Restaurant.Courier the bare name
        // Courier resolves to that namespace, not to the entity type.
        var entity = new Domain.Entities.Restaurant.CourierAggregate.Courier(
                    correspondentCode: request.CorrespondentCode,
                    vehicleType: request.VehicleType,
                    plateNumber: request.PlateNumber,
                    summary: request.Summary,
                    isActive: request.IsActive,
                    maxUnsettledAmount: request.MaxUnsettledAmount,
                    share: request.Share,
                    shareIsPercent: request.ShareIsPercent
        );
        await unitOfWork.CourierRepository.InsertAsync(entity);

        // Code is read only after InsertAsync has completed, so the response carries whatever code
        // the entity holds after the insert.
        return new BaseCommandResponse<short>
        {
            Data = entity.Code,
            Message = translate.GetValue("ایجاد پیک با موفقیت انجام شد")
        };
    }
}
