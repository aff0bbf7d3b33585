/*
 * Handles the command that registers a courier. It builds a Courier aggregate from the inherited
 * parameter fields: correspondent, vehicle, plate, summary, active flag, unsettled-amount limit
 * and share settings. It inserts the courier through the courier repository and returns the
 * courier's short Code with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.CourierAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;

public class CreateCourierCommand : CourierParamDto, IRequest<BaseCommandResponse<short>>
{
}

internal sealed class CreateCourierCommandHandler : IRequestHandler<CreateCourierCommand, BaseCommandResponse<short>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateCourierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<short>> Handle(CreateCourierCommand request, CancellationToken cancellationToken)
    {


                var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
                // The MaxUnsettledAmount set here is the limit that the assign handler compares
                // against the courier's remaining balance.
                var entity = new Domain.Entities.Restaurant.CourierAggregate.Courier(request.CorrespondentCode
                    , request.VehicleType
                    , request.PlateNumber
                    , request.Summary
                    , request.IsActive
                    , request.MaxUnsettledAmount
                    , request.Share
                    , request.ShareIsPercent);
                await unitOfWork.CourierRepository.InsertAsync(entity);

                // Data is read from the entity after InsertAsync, so it carries whatever Code the
                // entity holds once the insert has completed.
                return new BaseCommandResponse<short>() { Data = entity.Code, Message = _translate.GetValue("ایجاد پیک با موفقیت انجام شد") };
    }
}
