/*
 * Returns one page of the audience list as header DTOs. The handler passes the request's filter,
 * sort and page number to the correspondent repository's GetAllAsync. It copies each returned row
 * field by field into a new AudienceHeaderDto and returns those rows with the repository's record
 * count. Because the field list is written out by hand, a field added to the DTO stays empty until
 * a line is added to the initializer.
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

internal sealed class GetAllAudienceQueryHandler : IRequestHandler<GetAllAudienceQuery, BaseCommandResponse<ResultSet<AudienceHeaderDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllAudienceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<AudienceHeaderDto>>> Handle(GetAllAudienceQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var correspondentRepository = unitOfWork.CorrespondentRepository;
        // Filtering, sorting and paging are left entirely to the repository; this handler only
        // reshapes the rows it gets back.
        var resultDataSet = await correspondentRepository.GetAllAsync(filter: request.Filter, sort: request.Sort, pageNo: request.PageNo);
        var result = resultDataSet.Result;
        var list = new List<AudienceHeaderDto>();

        // When the repository returns no rows the loop does nothing and Result is an empty list
        // rather than null.
        foreach (var item in result)
        {
            list.Add(new AudienceHeaderDto()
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
                DetailAccountCode = item.DetailAccountCode,
                DetailAccountName = item.DetailAccountName,
                DetailAccountGroupCode = item.DetailAccountGroupCode,
                DetailAccountGroupName = item.DetailAccountGroupName
            });
        }

        // RecordCount is copied from the repository result instead of being taken from list.Count,
        // so it can differ from the number of rows returned in this page.
        return new BaseCommandResponse<ResultSet<AudienceHeaderDto>>()
        {
            Data = new ResultSet<AudienceHeaderDto>()
            {
                RecordCount = resultDataSet.RecordCount,
                Result = list
            }
        };
    }
}
