/*
 * Lists the tables of a hall, wrapped in a ResultSet, through the hall repository of the current
 * unit of work.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries
{
    public class GetHallTablesQuery : IRequest<BaseCommandResponse<ResultSet<HallTableDto>>>
    {
        /// <summary>
        /// The nullable hall code is passed straight on; GetTablesAsync decides how null is
        /// treated.
        /// </summary>
        public short? Code { get; set; }
    }

    internal sealed class GetHallTablesQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetHallTablesQuery, BaseCommandResponse<ResultSet<HallTableDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<ResultSet<HallTableDto>>> Handle(GetHallTablesQuery request, CancellationToken cancellationToken)
        {
            // This is the same GetTablesAsync that the layout-saving handler reads; there, the
            // Result property of the returned set holds the stored tables it compares against.
            var lst = await _unitOfWorkContext.GetUnitOfWork().HallRepository.GetTablesAsync(request.Code);
            return new BaseCommandResponse<ResultSet<HallTableDto>> { Data = lst };
        }
    }
}
