/*
 * Returns code-and-name pairs of sale personnel from the ordering repository, using the current
 * unit of work. The query carries no parameters, so every call returns the repository's full list,
 * placed unchanged in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    /// <summary>
    /// An empty request type whose only job is to route to this handler through MediatR.
    /// </summary>
    public class GetSalePersonelListQuery : IRequest<BaseCommandResponse<IEnumerable<CodeNameModel>>>
    {
    }
    internal sealed class GetSalePersonelListQueryHandler : IRequestHandler<GetSalePersonelListQuery, BaseCommandResponse<IEnumerable<CodeNameModel>>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;

        public GetSalePersonelListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<IEnumerable<CodeNameModel>>> Handle(GetSalePersonelListQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // No filtering or mapping is applied; the repository's result becomes Data as it is.
            var result = await unitOfWork.OrderingRepository.GetSalePersonelList();
            return new BaseCommandResponse<IEnumerable<CodeNameModel>>
            {
                Data = result,
            };
        }
    }
}
