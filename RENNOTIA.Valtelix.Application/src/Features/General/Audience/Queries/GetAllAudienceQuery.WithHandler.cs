/*
 * Returns one page of correspondents as audience header rows. The query takes its Filter, Sort and
 * PageNo from FilterModel. The handler passes them to the correspondent repository's GetAllAsync
 * and copies each returned correspondent, field by field, into an AudienceHeaderDto. It then wraps
 * the copies in a new ResultSet together with the repository's RecordCount.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Queries;

public class GetAllAudienceQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<AudienceHeaderDto>>>
{
}

internal sealed class GetAllAudienceQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllAudienceQuery, BaseCommandResponse<ResultSet<AudienceHeaderDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<AudienceHeaderDto>>> Handle(GetAllAudienceQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The three leading nulls and the trailing false go in by position, so their meaning
        // depends on GetAllAsync's parameter order. Filter, Sort and PageNo come straight from the
        // request.
        var list = await unitOfWork.CorrespondentRepository.GetAllAsync(null, null, null, request.Filter, request.Sort,
            request.PageNo, false);

        // The loop below enumerates Result directly, so a null Result would throw there.
        var data = list.Result;

        var result = new List<AudienceHeaderDto>();
        // Fields are copied by hand rather than mapped. A property added to AudienceHeaderDto
        // stays unset until a line for it is added here, and one left out is silently dropped.
        foreach (var correspondent in data)
        {
            result.Add(new AudienceHeaderDto()
            {
                Address = correspondent.Address,
                BirthDate = correspondent.BirthDate,
                CityCode = correspondent.CityCode,
                CityName = correspondent.CityName,
                Code = correspondent.Code,
                EconomicCode = correspondent.EconomicCode,
                Email = correspondent.Email,
                FirstName = correspondent.FirstName,
                GroupCode = correspondent.GroupCode,
                GroupName = correspondent.GroupName,
                IsActive = correspondent.IsActive,
                IsPrivate = correspondent.IsPrivate,
                LastName = correspondent.LastName,
                MobileNo = correspondent.MobileNo,
                Name = correspondent.Name,
                NationalCode = correspondent.NationalCode,
                PostalCode = correspondent.PostalCode,
                ProvinceCode = correspondent.ProvinceCode,
                ProvinceName = correspondent.ProvinceName,
                RegDateLocal = correspondent.RegDateLocal,
                Summary = correspondent.Summary,
                Tel = correspondent.Tel,
                Type = correspondent.Type,
                TypeName = correspondent.TypeName,
                DetailAccountCode = correspondent.DetailAccountCode,
                DetailAccountName = correspondent.DetailAccountName,
                DetailAccountGroupCode = correspondent.DetailAccountGroupCode,
                DetailAccountGroupName = correspondent.DetailAccountGroupName

            });
        }
        // RecordCount is copied from the repository result rather than counted here, so it need
        // not equal the number of rows in Result.
        return new BaseCommandResponse<ResultSet<AudienceHeaderDto>>()
        {
            Data = new ResultSet<AudienceHeaderDto>()
            {
                RecordCount = list.RecordCount,
                Result = result
            }
        };
    }
}
