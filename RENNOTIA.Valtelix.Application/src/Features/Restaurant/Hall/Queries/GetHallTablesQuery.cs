/*
 * Returns the tables of one hall as a ResultSet, wrapped in a BaseCommandResponse. The handler
 * takes the unit of work from the context and passes the hall code to the repository. The
 * repository's result goes to the caller unchanged, with no mapping, filtering or message.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries
{
    public class GetHallTablesQuery : IRequest<BaseCommandResponse<ResultSet<HallTableDto>>>
    {
        /// <summary>
        /// Code of the hall whose tables are listed.
        /// </summary>
        public short Code { get; set; }
    }

    internal sealed class GetHallTablesQueryHandler :
        IRequestHandler<GetHallTablesQuery, BaseCommandResponse<ResultSet<HallTableDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetHallTablesQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<HallTableDto>>> Handle(GetHallTablesQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The ResultSet from GetTablesAsync is returned as is, so paging or empty results
            // depend entirely on the repository.
            var result = await unitOfWork.HallRepository.GetTablesAsync(request.Code);
            return new BaseCommandResponse<ResultSet<HallTableDto>> { Data = result };
        }
    }
}
