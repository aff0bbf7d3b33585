/*
 * Returns a single unit by Code. The handler passes the code to the unit repository's GetAsync and
 * wraps whatever it returns in the response's Data, with no message. It does not itself check
 * whether a unit was found.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Responses;

using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Queries;

public class GetUnitQuery : IRequest<BaseCommandResponse<UnitDto>>
{
    /// <summary>
    /// No validator is declared for this query, so a code of 0 or below is sent to GetAsync
    /// unchanged.
    /// </summary>
    public long Code { get; set; }
}


internal sealed class GetUnitQueryHandler : IRequestHandler<GetUnitQuery, BaseCommandResponse<UnitDto>>
{
    #region Field And Ctor
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetUnitQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    } 
    #endregion

    public async Task<BaseCommandResponse<UnitDto>> Handle(GetUnitQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().UnitRepository.GetAsync(request.Code);
        return new BaseCommandResponse<UnitDto>
        {
            Data = data,
        };
    }
}
