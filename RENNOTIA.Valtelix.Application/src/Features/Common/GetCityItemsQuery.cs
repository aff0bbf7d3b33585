/*
 * Serves a paged city picker through MediatR. The query adds an optional province code to the
 * search text, selected code and page number it inherits. The handler forwards all four to the
 * extended repository and returns the result set as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Common
{
    public class GetCityItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CityDto>>>
    {
        /// <summary>
        /// When this is null it is passed to the repository as null, and the handler adds no
        /// province filter of its own.
        /// </summary>
        public int? ProvinceCode { get; set; }
    }

    internal sealed class GetCityItemsQueryHandler : IRequestHandler<GetCityItemsQuery, BaseCommandResponse<ResultSet<CityDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetCityItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<CityDto>>> Handle(GetCityItemsQuery request, CancellationToken cancellationToken)
        {
            // A missing page number becomes page 1, so a request with PageNo null and Search "Te"
            // asks for the first page of matches.
            var result = await _unitOfWorkContext.GetUnitOfWork().ExtendedRepository.GetCityItemsAsync(request.ProvinceCode, request.Search, request.SelectedCode, request.PageNo.GetValueOrDefault(1));
            return new BaseCommandResponse<ResultSet<CityDto>> { Data = result };
        }
    }
}
