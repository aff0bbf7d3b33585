/*
 * Edits an existing correspondent. The command carries the AudienceParamDto fields and a required
 * Code. The handler builds a fresh Correspondent entity from all of them and passes it to the
 * repository's UpdateAsync. It then returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Commands;

public class UpdateAudienceCommand : AudienceParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Non-nullable, unlike the create command, so every update names the record it targets.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class UpdateAudienceCommandHandler : IRequestHandler<UpdateAudienceCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateAudienceCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }


    public async Task<BaseCommandResponse<bool>> Handle(UpdateAudienceCommand request,
        CancellationToken cancellationToken)
    {
        var uow = _unitOfWorkContext.GetUnitOfWork();
        // A new entity is built from the request rather than loading the stored record, so nothing
        // stored is read before the update and every request field, empty ones included, reaches
        // UpdateAsync.
        var correspondentEntity = new Domain.Entities.General.Correspondent(request.FirstName, request.LastName, request.GroupCode,
            request.Summary, request.MobileNo, request.MobileNo2, request.BirthDate, request.Type,
            request.EconomicCode, request.Tel, request.Tel2, request.Tel3, request.PicThumb, request.Email,
            request.NationalCode, request.IsActive, request.PostalCode, request.Address, request.CityCode,
            request.ZoneCode, request.Lat, request.Lng, request.Code, request.CountryCode);

        await uow.CorrespondentRepository.UpdateAsync(correspondentEntity);

        // Success is reported whenever UpdateAsync returns without throwing.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("ویرایش مخاطب با موفقیت انجام شد")
        };
    }
}
