/*
 * Returns, for one menu, the product list from the repository's auto-open-modifier lookup,
 * unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries
{
    public class GetProductsIsAutoOpenModifierQuery : IRequest<BaseCommandResponse<List<ProductAutoOpenModifierDto>?>>
    {
        /// <summary>
        /// Menu whose products are queried.
        /// </summary>
        public short MenuCode { get; set; }
    }

    public sealed class GetProductsIsAutoOpenModifierQueryHandler : IRequestHandler<GetProductsIsAutoOpenModifierQuery, BaseCommandResponse<List<ProductAutoOpenModifierDto>?>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;

        public GetProductsIsAutoOpenModifierQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<List<ProductAutoOpenModifierDto>?>> Handle(GetProductsIsAutoOpenModifierQuery request, CancellationToken cancellationToken)
        {
            // The repository result is returned through an explicit cast rather than wrapped in a
            // new response, so its type must convert to this response type. No log entry or
            // translation is involved.
            return (BaseCommandResponse<List<ProductAutoOpenModifierDto>?>)await unitOfWorkContext.GetUnitOfWork().MenuRepository.GetProductsIsAutoOpenModifier(request.MenuCode);
        }
    }

}
