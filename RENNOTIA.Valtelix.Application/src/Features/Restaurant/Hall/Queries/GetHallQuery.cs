/*
 * Loads one hall by its code. The handler forwards Code to the hall repository and puts the hall
 * DTO it returns into a response, without checking whether a hall was found.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries;

public class GetHallQuery : IRequest<BaseCommandResponse<HallDto>>
{
    /// <summary>
    /// This property is not nullable, so a request without a code looks up code 0.
    /// </summary>
    public short Code { get; set; }
}

internal sealed class GetHallQueryHandler : IRequestHandler<GetHallQuery, BaseCommandResponse<HallDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetHallQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<HallDto>> Handle(GetHallQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().HallRepository.GetAsync(request.Code);

        return new BaseCommandResponse<HallDto>()
        {
            Data = result
        };
    }
}
