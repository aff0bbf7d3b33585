/*
 * Returns one page of default summaries as code-name pairs, using the filter, sort and page number
 * that the request inherits from FilterModel.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Queries;
public class GetAllDefaultSummaryQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ShortCodeNameDto>>>
{
};
internal sealed class GetAllDefaultSummaryQueryHandler : IRequestHandler<GetAllDefaultSummaryQuery, BaseCommandResponse<ResultSet<ShortCodeNameDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllDefaultSummaryQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ShortCodeNameDto>>> Handle(GetAllDefaultSummaryQuery request, CancellationToken cancellationToken)
    {
            // The three FilterModel values go to the repository unchanged, so GetAllAsync alone
            // interprets the filter text, sort key and page number. The handler adds no validation
            // or defaults.
            var data = await _unitOfWorkContext.GetUnitOfWork().DefaultSummaryRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<ShortCodeNameDto>>()
            {
                Data = data
            };
    }
}
