/*
 * Returns hall entries for tables, found either by a table code or by a hall code. The handler
 * picks one of two repository lookups and wraps the outcome in a response.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries;

public class GetAllTablesBelongToHallQuery : IRequest<BaseCommandResponse<IEnumerable<HallDto>>>
{
    public short? Code { get; set; }      //Table Code
    public short? HallCode { get; set; }  //Hall Code
}

internal sealed class GetAllTablesBelongToHallQueryHandler : IRequestHandler<GetAllTablesBelongToHallQuery, BaseCommandResponse<IEnumerable<HallDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllTablesBelongToHallQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<HallDto>>> Handle(GetAllTablesBelongToHallQuery request, CancellationToken cancellationToken)
    {
        // Because the result starts as an empty sequence, a request with neither code set returns
        // an empty list rather than null.
        IEnumerable<HallDto> result = Enumerable.Empty<HallDto>();

        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The table code takes precedence over the hall code. With Code 3 and HallCode 1, only the
        // table-code lookup runs and HallCode is ignored.
        if (request.Code.HasValue)
        {
            result = await unitOfWork.HallRepository.GetAllTableByTableCodeAsync(request.Code);
        }
        else if (request.HallCode.HasValue)
        {
            result = await unitOfWork.HallRepository.GetAllTableByHallCodeAsync(request.HallCode.Value);
        }

        return new BaseCommandResponse<IEnumerable<HallDto>>()
        {
            Data = result
        };
    }
}
