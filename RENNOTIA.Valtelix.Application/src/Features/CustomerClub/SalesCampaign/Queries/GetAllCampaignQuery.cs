/*
 * Lists campaign headers one page at a time, optionally limited to a date window. The handler
 * builds a filter expression from the request dates and passes it, with the request's Filter, Sort
 * and PageNo, to the campaign repository. It then fills the local date fields of each returned
 * header and wraps the page in a success response.
 */
using System;
using System.Linq.Expressions;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Application.Extensions;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Queries;

public class GetAllCampaignQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CampaignHeaderDto>>>
{
	public DateTime? StartDate { get; set; }

	public DateTime? EndDate { get; set; }
}
internal sealed class GetAllCampaignQueryHandler : IRequestHandler<GetAllCampaignQuery, BaseCommandResponse<ResultSet<CampaignHeaderDto>>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public GetAllCampaignQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		this._unitOfWorkContext = unitOfWorkContext;
	}

	public async Task<BaseCommandResponse<ResultSet<CampaignHeaderDto>>> Handle(GetAllCampaignQuery request, CancellationToken cancellationToken)
	{
		IUnitOfWork unitOfWork = this._unitOfWorkContext.GetUnitOfWork();
		// Starts as always-true so the date conditions can be appended with And; with no dates
		// set, the filter is never narrowed.
		Expression<Func<CampaignHeaderDto, bool>> filter = (CampaignHeaderDto s) => true;
		if (request.StartDate.HasValue)
		{
			filter = filter.And((CampaignHeaderDto s) => s.StartDate >= request.StartDate);
		}
		if (request.EndDate.HasValue)
		{
			// With both bounds set, only campaigns lying wholly inside the window are kept: a
			// request of 10 to 20 keeps a campaign running 12 to 18 but drops one running 8 to 15.
			filter = filter.And((CampaignHeaderDto s) => s.EndDate <= request.EndDate);
		}
		ResultSet<CampaignHeaderDto> result = await unitOfWork.CampaignRepository.GetAllAsync(filter, request.Filter, request.Sort, request.PageNo);
		foreach (CampaignHeaderDto item in result.Result)
		{
			item.StartDateLocal = item.StartDate.GetSystemDate();
			item.EndDateLocal = item.EndDate.GetSystemDate();
		}
		return BaseCommandResponse<ResultSet<CampaignHeaderDto>>.Success(result);
	}
}
