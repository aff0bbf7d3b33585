/*
 * Builds the display names for a hall and table, together with the restaurant's name and thumbnail
 * picture, in one DTO. The hall and table names are read from a unit of work created for the
 * database named in the request. The restaurant details come from a company info query sent
 * through MediatR. A hall or table code that is missing leaves that name unset and skips its
 * repository call.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries
{
    internal sealed class GetHallTableNameQueryHandler :
        IRequestHandler<GetHallTableNameQuery, BaseCommandResponse<HallTableNameDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;
        public GetHallTableNameQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<HallTableNameDto>> Handle(GetHallTableNameQuery request, CancellationToken cancellationToken)
        {
            // The unit of work is created from request.DatabaseName with true as the second
            // argument, not taken from GetUnitOfWork like the other handlers.
            var unitOfWork = _unitOfWorkContext.Create(request.DatabaseName, true);

            var result = new HallTableNameDto();
            if (request.HallCode.HasValue)
                result.HallName = await unitOfWork.HallRepository.GetNameAsync(request.HallCode.Value);

            if (request.TableCode.HasValue)
                result.TableName = await unitOfWork.HallRepository.GetTableNameAsync(request.TableCode.Value);

            // LoadPicThumb = true makes the company info query include PicThumb, which is copied
            // into RestaurantPicThumb below.
            var restaurantInfo = (await _mediator.Send(new GetCompanyInfoQuery { LoadPicThumb = true })).Data;
            result.RestaurantName = restaurantInfo.Name;
            result.RestaurantPicThumb = restaurantInfo.PicThumb;

            return new BaseCommandResponse<HallTableNameDto> { Data = result };
        }
    }
}
