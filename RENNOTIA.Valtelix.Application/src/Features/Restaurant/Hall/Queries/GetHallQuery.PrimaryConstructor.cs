/*
 * Loads one hall by its code from the current unit of work and returns it as a HallDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries
{
    public class GetHallQuery : IRequest<BaseCommandResponse<HallDto>>
    {
        /// <summary>
        /// Non-nullable, so a request without a code asks for hall 0.
        /// </summary>
        public short Code { get; set; }
    }

    internal sealed class GetHallQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetHallQuery, BaseCommandResponse<HallDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<HallDto>> Handle(GetHallQuery request, CancellationToken cancellationToken)
        {
            // Holds a single HallDto despite its name. It is returned without any null check, so a
            // missing hall is reported however GetAsync reports it.
            var lst = await _unitOfWorkContext.GetUnitOfWork().HallRepository.GetAsync(request.Code);
            return new BaseCommandResponse<HallDto> { Data = lst };
        }
    }
}
