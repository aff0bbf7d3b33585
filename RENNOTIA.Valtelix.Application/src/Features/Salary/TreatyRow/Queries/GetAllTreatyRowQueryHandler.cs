/*
 * Answers a GetAllTreatyRowQuery sent through MediatR. It asks the TreatyRow repository of the
 * current unit of work for one page of rows and wraps that result set as the Data of a
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Queries
{

    internal sealed partial class GetAllTreatyRowQueryHandler : IRequestHandler<GetAllTreatyRowQuery, BaseCommandResponse<ResultSet<TreatyRowDto>>>
    {
        /// <summary>
        /// Only the constructor sets this. Handle calls GetUnitOfWork on it for each request, so no
        /// unit of work is held between calls.
        /// </summary>
        private IUnitOfWorkContext unitOfWorkContext;

        public GetAllTreatyRowQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<TreatyRowDto>>> Handle(GetAllTreatyRowQuery request, CancellationToken cancellationToken)
        {            
            // Filter, Sort and PageNo are passed to the repository exactly as received. This
            // handler does no paging or sorting of its own.
            var data = await unitOfWorkContext.GetUnitOfWork().TreatyRowRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
            // Only Data is assigned here, so every other member of the response keeps its default
            // value.
            return new BaseCommandResponse<ResultSet<TreatyRowDto>>
            {
                Data = data
            };
        }
    }
}
