/*
 * Creates a correspondent record through MediatR. The command carries the AudienceParamDto fields
 * plus an optional Code. The handler maps all of them into a new Correspondent entity and inserts
 * it through the unit of work's correspondent repository. It then returns the entity's Code with a
 * translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Commands;

public class CreateAudienceCommand : AudienceParamDto,
    IRequest<BaseCommandResponse<long>>
{

    /// <summary>
    /// Nullable and forwarded unchanged to the Correspondent constructor, which decides what a null
    /// value leads to.
    /// </summary>
    public long? Code { get; set; }

}

internal sealed class CreateAudienceCommandHandler : IRequestHandler<CreateAudienceCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateAudienceCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateAudienceCommand request,
        CancellationToken cancellationToken)
    {
        // The unit of work is fetched from the context on every call instead of being kept in a
        // field.
        var uow = _unitOfWorkContext.GetUnitOfWork();

        var correspondentEntity = new Domain.Entities.General.Correspondent(request.FirstName, request.LastName, request.GroupCode,
            request.Summary, request.MobileNo, request.MobileNo2, request.BirthDate, request.Type,
            request.EconomicCode, request.Tel, request.Tel2, request.Tel3, request.PicThumb, request.Email,
            request.NationalCode, request.IsActive, request.PostalCode, request.Address, request.CityCode,
            request.ZoneCode, request.Lat, request.Lng, request.Code, request.CountryCode);

        await uow.CorrespondentRepository.InsertAsync(correspondentEntity);

        // Code is read from the entity after InsertAsync completes, so the caller gets whatever
        // value the entity holds once the insert has run.
        return new BaseCommandResponse<long>
        {
            Data = correspondentEntity.Code,
            Message = _translate.GetValue("مخاطب با موفقیت ایجاد شد")
        };
    }

}
