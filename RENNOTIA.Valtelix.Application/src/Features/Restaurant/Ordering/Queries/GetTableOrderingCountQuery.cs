/*
 * Returns how many orderings a table has, taken straight from the ordering repository and wrapped
 * in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    /// <summary>
    /// Request message keyed by table code; its answer is a byte count.
    /// </summary>
    public class GetTableOrderingCountQuery : IRequest<BaseCommandResponse<byte>>
    {
        public short TableCode { get; set; }
    }
    internal sealed class GetTableOrderingCountQueryHandler : IRequestHandler<GetTableOrderingCountQuery, BaseCommandResponse<byte>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetTableOrderingCountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<byte>> Handle(GetTableOrderingCountQuery request, CancellationToken cancellationToken)
        {
            // The repository returns the count as a byte, which is placed in Data unchanged with
            // no message set.
            var count = await _unitOfWorkContext.GetUnitOfWork().OrderingRepository.GetTableOrderingCount(request.TableCode);
            return new BaseCommandResponse<byte> { Data = count };
        }
    }
}
