/*
 * Serves a paged, filtered list of menu headers. The query carries the filter, sort and page
 * number it inherits from FilterModel. Its handler passes those three values unchanged to the menu
 * repository of the current unit of work and wraps the returned result set in a response.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using static System.String;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;
public class GetAllMenuQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<MenuHeaderDto>>>
{
    
}
internal sealed class GetAllMenuQueryHandler : IRequestHandler<GetAllMenuQuery, BaseCommandResponse<ResultSet<MenuHeaderDto>>>
{
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetAllMenuQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<ResultSet<MenuHeaderDto>>> Handle(GetAllMenuQuery request, CancellationToken cancellationToken)
        {
            // Despite its name, this variable holds the menu repository's result set. Nothing is
            // checked here, so an empty or null filter reaches GetAllAsync as is.
            var inventoryData = await _unitOfWorkContext.GetUnitOfWork().MenuRepository.GetAllAsync(request.Filter,
                request.Sort, request.PageNo);
            return new BaseCommandResponse<ResultSet<MenuHeaderDto>>()
            {
                Data = inventoryData
            };
        }
}
