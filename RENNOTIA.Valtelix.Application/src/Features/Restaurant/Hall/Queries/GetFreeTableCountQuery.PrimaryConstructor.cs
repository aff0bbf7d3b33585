/*
 * Returns how many free tables a hall has, as a short, by asking the hall repository of the
 * current unit of work.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries
{

    public class GetFreeTableCountQuery : IRequest<BaseCommandResponse<short>>
    {
        /// <summary>
        /// Non-nullable, so a request that never sets it asks about hall 0.
        /// </summary>
        public short HallCode { get; set; }
    }

    internal sealed class GetFreeTableCountQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetFreeTableCountQuery, BaseCommandResponse<short>>
    {
        private IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<short>> Handle(GetFreeTableCountQuery request, CancellationToken cancellationToken)
        {
            // The count comes straight from the repository. The handler adds no checks and only
            // wraps the count in Data.
            var code = await _unitOfWorkContext.GetUnitOfWork().HallRepository.GetFreeTableCountAsync(request.HallCode);
            return new BaseCommandResponse<short>
            {
                Data = code
            };
        }
    }
}
