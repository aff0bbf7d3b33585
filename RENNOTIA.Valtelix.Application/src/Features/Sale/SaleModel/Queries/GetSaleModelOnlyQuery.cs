/*
 * Fetches one sale model by its short code through the unit of work's SaleModelRepository and
 * wraps the repository result unchanged in a BaseCommandResponse. No validation, message or null
 * check is added, so whatever the repository returns for an unknown code becomes Data.
 */
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries
{
    using Contracts.IRepositories;
    using DTOs.Sale.SaleModel;
    using Responses;
    using MediatR;

    public class GetSaleModelOnlyQuery : IRequest<BaseCommandResponse<SaleModelDto>>
    {
        public short Code { get; set; }
    }

    internal sealed class GetSaleModelOnlyHandler : IRequestHandler<GetSaleModelOnlyQuery, BaseCommandResponse<SaleModelDto>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        public GetSaleModelOnlyHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<SaleModelDto>> Handle(GetSaleModelOnlyQuery request, CancellationToken cancellationToken)
        {
            // A unit of work is taken from the context on each call rather than kept in a field,
            // so the handler holds only the context.
            var uow = _unitOfWorkContext.GetUnitOfWork();

            var entity = await uow.SaleModelRepository.GetSaleModelAsync(request.Code);

            return new BaseCommandResponse<SaleModelDto> { Data = entity };
        }
    }
}
