/*
 * Answers GetAudienceQuery. It fetches one correspondent entity by code from the default unit of
 * work and copies its fields into an AudienceDto. A missing entity yields an empty DTO rather than
 * an error. Exceptions from the repository are not caught and reach the caller.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories; // تغییر: استفاده از IUnitOfWorkContext
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Queries;

internal sealed class GetAudienceQueryHandler : IRequestHandler<GetAudienceQuery, BaseCommandResponse<AudienceDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    
    public GetAudienceQueryHandler(IUnitOfWorkContext unitOfWorkContext) 
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    	
    public async Task<BaseCommandResponse<AudienceDto>> Handle(GetAudienceQuery request, 
        CancellationToken cancellationToken)
    {
        // The request code and a fixed true flag are passed to GetAsync. The code is the only
        // value the caller controls.
        var entity = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetAsync(request.Code, true);

        // A missing record is returned as a success with a blank AudienceDto, whose Code is 0. A
        // caller detects "not found" by checking that Code, because Error stays unset.
        if (entity == null)
        {
            return new BaseCommandResponse<AudienceDto> { Data = new AudienceDto() };
        }

        // A plain member-by-member copy. A new property on AudienceDto stays at its default until
        // it is mapped here, and the order of assignments has no effect.
        AudienceDto audience = new AudienceDto
        {
            Address = entity.Address,
            BirthDate = entity.BirthDate,
            CityCode = entity.CityCode,
            CityName = entity.CityName,
            Code = entity.Code,
            CountryCode = entity.CountryCode,
            CountryName = entity.CountryName,
            EconomicCode = entity.EconomicCode,
            Email = entity.Email,
            FirstName = entity.FirstName,
            GroupCode = entity.GroupCode,
            GroupName = entity.GroupName,
            IsActive = entity.IsActive,
            LastName = entity.LastName,
            MobileNo = entity.MobileNo,
            MobileNo2 = entity.MobileNo2,
            Name = entity.Name,
            NationalCode = entity.NationalCode,
            PicThumb = entity.PicThumb,
            PostalCode = entity.PostalCode,
            ProvinceCode = entity.ProvinceCode,
            ProvinceName = entity.ProvinceName,
            Summary = entity.Summary,
            Tel = entity.Tel,
            Tel2 = entity.Tel2,
            Tel3 = entity.Tel3,
            Type = entity.Type,
            TypeName = entity.TypeName,
            ZoneCode = entity.ZoneCode,
            Lat = entity.Lat,
            Lng = entity.Lng,
            DetailAccountCode = entity.DetailAccountCode,
            DetailAccountName = entity.DetailAccountName,
            DetailAccountGroupCode = entity.DetailAccountGroupCode,
            DetailAccountGroupName = entity.DetailAccountGroupName,
            Tozihat = entity.Tozihat
        };

        // Data always holds a DTO on this path.
        return new BaseCommandResponse<AudienceDto> { Data = (audience)};
    }
}
