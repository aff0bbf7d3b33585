/*
 * Pages through scales. The query inherits Filter, Sort and PageNo from FilterModel, and the
 * handler hands those three values to ScaleRepository.GetAllAsync, returning the resulting
 * ResultSet of ScaleDto unchanged.
 */
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Queries
{
    using Contracts.IRepositories;
    using DTOs.Sale.Scale;
    using Models;
    using Responses;
    using MediatR;

    public sealed class GetScaleListQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ScaleDto>>>
    {
    }

    internal sealed class GetScaleListQueryHandler : IRequestHandler<GetScaleListQuery, BaseCommandResponse<ResultSet<ScaleDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        public GetScaleListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<ScaleDto>>> Handle(GetScaleListQuery request, CancellationToken cancellationToken)
        {
            var uow = _unitOfWorkContext.GetUnitOfWork();

            // Filtering, sorting and paging all happen in the repository. The handler passes the
            // values through unchecked, so an absent filter or page number reaches GetAllAsync as
            // given.
            var entity = await uow.ScaleRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<ScaleDto>>() { Data = entity };
        }
    }
}
