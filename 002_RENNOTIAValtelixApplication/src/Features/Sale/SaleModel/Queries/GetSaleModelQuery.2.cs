namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries
{
    using Contracts.IRepositories;
    using Responses;
    using MediatR;
    using System;
    using DTOs.Sale.SaleModel;

    public class GetSaleModelQuery : IRequest<BaseCommandResponse<SaleModelDto>>
    {
        public short Code { get; set; }
    }

    internal sealed class GetSaleModelQueryHandler : IRequestHandler<GetSaleModelQuery, BaseCommandResponse<SaleModelDto>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        public GetSaleModelQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<SaleModelDto>> Handle(GetSaleModelQuery request, CancellationToken cancellationToken)
        {
            var uow = _unitOfWorkContext.GetUnitOfWork();

            // Uses GetAsync rather than GetSaleModelAsync; a code with no match is passed through
            // unchanged.
            var entity = await uow.SaleModelRepository.GetAsync(request.Code);

            return new BaseCommandResponse<SaleModelDto> { Data = entity };
        }
    }
}
