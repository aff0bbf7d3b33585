/*
 * Updates a courier's editable settings. The handler builds a new Courier entity carrying the
 * request's code and values, passes it to the repository's UpdateAsync and reports success with a
 * translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.CourierAggregate;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;

public class UpdateCourierCommand : IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }

    public byte? VehicleType { get; set; }

    public string? PlateNumber { get; set; }

    public bool IsActive { get; set; }

    public string? Summary { get; set; }

    /// <summary>
    /// The assign handler applies its unsettled cap only when the courier's MaxUnsettledAmount is
    /// above zero, so zero or null leaves the courier uncapped there.
    /// </summary>
    public decimal? MaxUnsettledAmount { get; set; }

    public decimal Share { get; set; }

    public bool ShareIsPercent { get; set; }
}

internal sealed class UpdateCourierCommandHandler : IRequestHandler<UpdateCourierCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;

    public UpdateCourierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateCourierCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // No correspondent code is given to this constructor, only the code and settings. The full
        // namespace is needed because the bare name Courier resolves to the enclosing namespace
        // here.
        var entity = new Domain.Entities.Restaurant.CourierAggregate.Courier(
            vehicleType: request.VehicleType,
            plateNumber: request.PlateNumber,
            summary: request.Summary,
            isActive: request.IsActive,
            maxUnsettledAmount: request.MaxUnsettledAmount,
            share: request.Share,
            shareIsPercent: request.ShareIsPercent,
            code: request.Code);

        await unitOfWork.CourierRepository.UpdateAsync(entity);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("ویرایش پیک با موفقیت انجام شد")
        };
    }
}
