/*
 * Returns one page of default summaries as code-and-name pairs. The query carries the inherited
 * filter model, and the handler passes it to the default summary repository of the current unit of
 * work.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Queries
{
    /// <summary>
    /// Adds no members of its own. Filter, Sort and PageNo all come from FilterModel.
    /// </summary>
    public class GetAllDefaultSummaryQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ShortCodeNameDto>>>
    { }

    internal sealed class GetAllDefaultSummaryQueryHandler : IRequestHandler<GetAllDefaultSummaryQuery, BaseCommandResponse<ResultSet<ShortCodeNameDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;


        public GetAllDefaultSummaryQueryHandler(IUnitOfWorkContext unitOfWorkContext) => _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<ResultSet<ShortCodeNameDto>>> Handle(GetAllDefaultSummaryQuery request
            , CancellationToken cancellationToken)
        {
            // Filter, sort order and page number go to the repository unchanged. No defaults or
            // range checks are applied here, so an empty filter or page number reaches GetAllAsync
            // exactly as sent.
            var data = await _unitOfWorkContext.GetUnitOfWork().DefaultSummaryRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<ShortCodeNameDto>>() { Data = data };
        }



    }


}
