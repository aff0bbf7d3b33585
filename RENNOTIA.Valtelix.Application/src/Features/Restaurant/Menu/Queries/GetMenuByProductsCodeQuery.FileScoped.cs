/*
 * Finds the menu headers tied to a list of product codes. The query carries the codes, and its
 * handler hands the list straight to GetByProductCodes on the current unit of work. It returns the
 * plain list, not a paged result set, inside a response.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;
public class GetMenuByProductsCodeQuery : IRequest<BaseCommandResponse<List<MenuHeaderDto>>>
{
    /// <summary>
    /// Passed to the repository as is; a null or empty list is not checked before the call.
    /// </summary>
    public List<long> ProductCodeList { get; set; }
}
internal sealed class GetMenuByProductsCodeQueryHandler : IRequestHandler<GetMenuByProductsCodeQuery, BaseCommandResponse<List<MenuHeaderDto>>>
{
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetMenuByProductsCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<List<MenuHeaderDto>>> Handle(GetMenuByProductsCodeQuery request, CancellationToken cancellationToken)
        {
            var menu = await _unitOfWorkContext.GetUnitOfWork().MenuRepository.GetByProductCodes(request.ProductCodeList);
            return new BaseCommandResponse<List<MenuHeaderDto>>()
            {
                Data = menu
            };
        }
}
