/*
 * Handles the command that edits a courier. It builds a Courier aggregate through the constructor
 * overload that takes the Code last and no correspondent code. It passes that aggregate to the
 * courier repository's UpdateAsync and returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.CourierAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;
public class UpdateCourierCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Identifies the courier to update and is passed as the constructor's final argument.
    /// </summary>
    public short Code { get; set; }
    public byte? VehicleType { get; set; }
    public string? PlateNumber { get; set; }
    public bool IsActive { get; set; }
    public string? Summary { get; set; }
    /// <summary>
    /// Null or zero turns off the limit check in the assign handler, because that handler treats a
    /// missing limit as 0.
    /// </summary>
    public decimal? MaxUnsettledAmount { get; set; }
    /// <summary>
    /// How this amount is read depends on ShareIsPercent.
    /// </summary>
    public decimal Share { get; set; }
    public bool ShareIsPercent { get; set; }
}


internal sealed class UpdateCourierCommandHandler : IRequestHandler<UpdateCourierCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;


    public UpdateCourierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateCourierCommand request, CancellationToken cancellationToken)
    {


                var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
                // The correspondent is not part of this overload, so an update cannot move a
                // courier to a different correspondent.
                var entity = new RENNOTIA.Valtelix.Domain.Entities.Restaurant.CourierAggregate.Courier(
                    request.VehicleType
                    , request.PlateNumber
                     , request.Summary
                    , request.IsActive
                    , request.MaxUnsettledAmount
                    , request.Share
                    , request.ShareIsPercent
                    , request.Code);

                // No result is checked, so Data is true whenever UpdateAsync completes.
                await unitOfWork.CourierRepository.UpdateAsync(entity);

                return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("ویرایش پیک با موفقیت انجام شد") };
    }
}
