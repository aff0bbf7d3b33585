/*
 * Returns one page of audience rows as MelroriaAudienceHeaderDto. The handler reads the page from
 * the correspondent repository with the request's filter, sort and page number. Each row is copied
 * field by field into the DTO, and the page is returned with the repository's record count. The
 * mapping matches the plain audience list, except that it also carries ClubGroupName.
 */
using MediatR;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Queries;

internal sealed class GetAllMelroriaAudienceQueryHandler : IRequestHandler<GetAllMelroriaAudienceQuery, BaseCommandResponse<ResultSet<MelroriaAudienceHeaderDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllMelroriaAudienceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<MelroriaAudienceHeaderDto>>> Handle(GetAllMelroriaAudienceQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var correspondentRepository = unitOfWork.CorrespondentRepository;
        // GetAllAsync is the same repository call the plain audience handler uses, so both lists
        // share filtering, sorting and paging behaviour.
        var resultDataSet = await correspondentRepository.GetAllAsync(filter: request.Filter, sort: request.Sort, pageNo: request.PageNo);
        var result = resultDataSet.Result;
        var list = new List<MelroriaAudienceHeaderDto >();

        // An empty page leaves the list empty, and the response still holds a non-null Result.
        foreach (var item in result)
        {
            // ClubGroupName is the one field copied here beyond the plain audience header; any
            // other new DTO field needs its own line in this initializer.
            list.Add(new MelroriaAudienceHeaderDto()
            {
                Address = item.Address,
                BirthDate = item.BirthDate,
                CityCode = item.CityCode,
                CityName = item.CityName,
                Code = item.Code,
                EconomicCode = item.EconomicCode,
                Email = item.Email,
                FirstName = item.FirstName,
                GroupCode = item.GroupCode,
                GroupName = item.GroupName,
                IsActive = item.IsActive,
                IsPrivate = item.IsPrivate,
                LastName = item.LastName,
                MobileNo = item.MobileNo,
                Name = item.Name,
                NationalCode = item.NationalCode,
                PostalCode = item.PostalCode,
                ProvinceCode = item.ProvinceCode,
                ProvinceName = item.ProvinceName,
                RegDateLocal = item.RegDateLocal,
                Summary = item.Summary,
                Tel = item.Tel,
                Type = item.Type,
                TypeName = item.TypeName,
                ClubGroupName = item.ClubGroupName,
                DetailAccountCode = item.DetailAccountCode,
                DetailAccountName = item.DetailAccountName,
                DetailAccountGroupCode = item.DetailAccountGroupCode,
                DetailAccountGroupName = item.DetailAccountGroupName
            });
        }

        // RecordCount comes from the repository result, not from the size of list.
        return new BaseCommandResponse<ResultSet<MelroriaAudienceHeaderDto>>()
        {
            Data = new ResultSet<MelroriaAudienceHeaderDto>()
            {
                RecordCount = resultDataSet.RecordCount,
                Result = list
            }
        };
    }
}
