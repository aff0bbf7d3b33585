/*
 * Lists the products of one menu with their prices, paged and filtered. The query adds a nullable
 * menu Code to the inherited filter, sort and page number. The handler forwards all four to
 * GetProductByMenuAsync and returns the result set inside a response.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;
public class GetFilteredMenuProduct : FilterModel, IRequest<BaseCommandResponse<ResultSet<MenuProductPriceDto>>>
{
    /// <summary>
    /// Nullable, so a request may leave it unset; the handler passes null straight on to the
    /// repository.
    /// </summary>
    public short? Code { get; set; }
}
internal sealed class GetFilteredMenuProductHandler : IRequestHandler<GetFilteredMenuProduct, BaseCommandResponse<ResultSet<MenuProductPriceDto>>>
{
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetFilteredMenuProductHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<ResultSet<MenuProductPriceDto>>> Handle(GetFilteredMenuProduct request, CancellationToken cancellationToken)
        {
            // Argument order is code, then filter, sort and page number, the same order
            // DeleteMenuValidator uses when it calls with page number -1.
            var menu = await _unitOfWorkContext.GetUnitOfWork().MenuRepository.GetProductByMenuAsync(request.Code,
                request.Filter,
                request.Sort, request.PageNo);
            return new BaseCommandResponse<ResultSet<MenuProductPriceDto>>()
            {
                Data = menu
            };
        }
}
