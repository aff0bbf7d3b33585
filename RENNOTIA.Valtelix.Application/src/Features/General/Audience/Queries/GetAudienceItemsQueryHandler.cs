/*
 * Answers GetAudienceItemsQuery with a page of contact items. It asks the correspondent repository
 * of the default unit of work for matching entries, copies ten fields of each into an
 * AudienceItemDto, and returns them with the repository's record count. The search text, selected
 * code and identity flag come from the request and are passed through unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories; // تغییر: استفاده از IUnitOfWorkContext
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Queries;

internal sealed class GetAudienceItemsQueryHandler : IRequestHandler<GetAudienceItemsQuery, BaseCommandResponse<ResultSet<DTOs.General.Audience.AudienceItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
        		
    public GetAudienceItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
	
    public async Task<BaseCommandResponse<ResultSet<DTOs.General.Audience.AudienceItemDto>>> Handle(GetAudienceItemsQuery request, 
        CancellationToken cancellationToken)
    {
        // isActive is fixed to true, so inactive contacts never reach this list whatever the
        // request says.
        var audienceList = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetItemsAsync(
            isActive: true,
	search: request.Search,
            selectedCode: request.SelectedCode,
            byIdentity: request.ByIdentity
        );

        // Result holds only the entries the repository returned for this call.
        var ls = audienceList.Result;
        var res = new List<DTOs.General.Audience.AudienceItemDto>();

        // Each entry is copied field by field. A field added to AudienceItemDto stays at its
        // default unless it is also assigned here.
        foreach (var item in ls)
        {
            res.Add(new DTOs.General.Audience.AudienceItemDto
            {
                Code = item.Code,
                Email = item.Email,
                MobileNo = item.MobileNo,
                Name = item.Name,
                Address = item.Address,
                ShippingCost = item.ShippingCost,
                ZoneName = item.ZoneName,
                ZoneCode= item.ZoneCode,
                NationalCode = item.NationalCode,
                Tel = item.Tel
            });
        }

        // RecordCount is taken from the repository result, not from res.Count. For example, if the
        // repository reports 250 matching records and returns 20 entries, the response keeps 250
        // as the total.
        return new BaseCommandResponse<ResultSet<DTOs.General.Audience.AudienceItemDto>> { Data = new ResultSet<DTOs.General.Audience.AudienceItemDto> {Result = res, RecordCount = audienceList.RecordCount} };
    }
}
