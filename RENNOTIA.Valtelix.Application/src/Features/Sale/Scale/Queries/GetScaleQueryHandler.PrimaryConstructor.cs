/*
 * Handles GetScaleQuery by fetching one ScaleDto by Code from the scale repository of the unit of
 * work.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Queries;
internal sealed class GetScaleQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetScaleQuery, BaseCommandResponse<ScaleDto>>
{
    private IUnitOfWorkContext _unitOfWorkContext=unitOfWorkContext;
    public async Task<BaseCommandResponse<ScaleDto>> Handle(GetScaleQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().ScaleRepository.GetAsync(request.Code);
        // Whatever GetAsync returns is placed in Data unchanged, with no Message.
        return new BaseCommandResponse<ScaleDto>() { Data= data };
    }
}
