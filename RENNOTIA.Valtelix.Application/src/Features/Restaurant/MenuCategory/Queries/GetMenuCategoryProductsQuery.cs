/*
 * Lists the products of a menu category by passing the optional category code to the repository
 * and wrapping the returned sequence in the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Queries
{
    public class GetMenuCategoryProductsQuery : IRequest<BaseCommandResponse<IEnumerable<MenuCategoryProductDto>?>>
    {
        /// <summary>
        /// Nullable; null reaches the repository as is, with no check in the handler.
        /// </summary>
        public short? Code { get; set; }
    }

    internal sealed class GetMenuCategoryProductsQueryHandler : IRequestHandler<GetMenuCategoryProductsQuery, BaseCommandResponse<IEnumerable<MenuCategoryProductDto>?>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        public GetMenuCategoryProductsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<IEnumerable<MenuCategoryProductDto>?>> Handle(GetMenuCategoryProductsQuery request, CancellationToken cancellationToken)
        {
            // No validation, logging or translation happens here, so this handler only reads.
            var entities = await unitOfWorkContext.GetUnitOfWork().MenuCategoryRepository.GetProductsAsync(request.Code);
            return new BaseCommandResponse<IEnumerable<MenuCategoryProductDto>?> { Data = entities };
        }
    }
}
