/*
 * Builds the hall name, table name, restaurant name and restaurant thumbnail for a named database.
 * Hall and table names are read only for the codes supplied. Company details come from a nested
 * GetCompanyInfoQuery sent through the mediator and are copied into the same DTO.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CompanyInfo;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries
{

    public class GetHallTableNameQuery : IRequest<BaseCommandResponse<HallTableNameDto>>
    {
        public short? HallCode { get; set; }
        public short? TableCode { get; set; }
        public string? DatabaseName { get; set; }
    }

    internal sealed class GetHallTableNameQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator) : IRequestHandler<GetHallTableNameQuery, BaseCommandResponse<HallTableNameDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
        private readonly IMediator _mediator = mediator;

        public async Task<BaseCommandResponse<HallTableNameDto>> Handle(GetHallTableNameQuery request, CancellationToken cancellationToken)
        {
            // The unit of work is created for request.DatabaseName, so the hall and table names
            // come from that database.
            var unitOfWork = _unitOfWorkContext.Create(request.DatabaseName, true);
            var result = new HallTableNameDto();
            // Each name is filled only when its code is given; a missing code leaves that property
            // at the HallTableNameDto default.
            if (request.HallCode.HasValue)
                result.HallName = await unitOfWork.HallRepository.GetNameAsync(request.HallCode.Value);
            if (request.TableCode.HasValue)
                result.TableName = await unitOfWork.HallRepository.GetTableNameAsync(request.TableCode.Value);

            // Company details come from a separate MediatR request that is given no database name.
            // LoadPicThumb asks for the thumbnail copied below.
            var info = await _mediator.Send(new GetCompanyInfoQuery { LoadPicThumb = true });
            // Data is read without a null check, so the company query must return data for this
            // handler to finish.
            result.RestaurantName = info.Data!.Name;
            result.RestaurantPicThumb = info.Data!.PicThumb;

            return new BaseCommandResponse<HallTableNameDto> { Data = result };
        }
    }
}
