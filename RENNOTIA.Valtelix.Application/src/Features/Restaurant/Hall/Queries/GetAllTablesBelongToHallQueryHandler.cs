/*
 * Handles GetAllTablesBelongToHallQuery and returns hall DTOs found either by table code or by
 * hall code, using the hall repository of the current unit of work.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries
{
    internal sealed class GetAllTablesBelongToHallQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        : IRequestHandler<GetAllTablesBelongToHallQuery, BaseCommandResponse<IEnumerable<HallDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<IEnumerable<HallDto>>> Handle(GetAllTablesBelongToHallQuery request, CancellationToken cancellationToken)
        {
            // Starts as an empty sequence, so a query with neither code set returns an empty list
            // rather than null.
            IEnumerable<HallDto> lst = [];
            var uow = _unitOfWorkContext.GetUnitOfWork();
            // Code takes priority. When both Code and HallCode are set, only the table-code lookup
            // runs and HallCode is ignored.
            if (request.Code.HasValue)
                lst = await uow.HallRepository.GetAllTableByTableCodeAsync(request.Code);
            else if (request.HallCode.HasValue)
                lst = await uow.HallRepository.GetAllTableByHallCodeAsync(request.HallCode);
            return new BaseCommandResponse<IEnumerable<HallDto>> { Data = lst };
        }
    }

}
