namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries
{
    using Contracts.IRepositories;
    using DTOs.Sale.SaleModel;
    using Models;
    using Responses;
    using MediatR;

    /// <summary>
    /// Paged and filtered list of sale model headers; the parameters come from FilterModel.
    /// </summary>
    public class GetAllSaleModelQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SaleModelHeaderDto>>>
    {
    }

    internal sealed class GetAllSaleModelQueryHandler : IRequestHandler<GetAllSaleModelQuery, BaseCommandResponse<ResultSet<SaleModelHeaderDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        public GetAllSaleModelQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<SaleModelHeaderDto>>> Handle(GetAllSaleModelQuery request, CancellationToken cancellationToken)
        {
            var uow = _unitOfWorkContext.GetUnitOfWork();

            // Paging and filtering happen in the repository; the result set is returned as is,
            // with no message.
            var entity = await uow.SaleModelRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<SaleModelHeaderDto>>() { Data = entity };
        }
    }
}
