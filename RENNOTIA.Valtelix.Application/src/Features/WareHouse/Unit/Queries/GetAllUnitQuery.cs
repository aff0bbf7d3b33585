/*
 * Returns a page of units. The query reuses FilterModel's Filter, Sort and PageNo, and the handler
 * passes them unchanged to the unit repository's GetAllAsync. The resulting ResultSet of UnitDto
 * is wrapped in a response with no message. Unlike GetTaxEquivalentListQuery, no default filter or
 * sort is filled in, so empty values go through as they are.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Queries;

/// <summary>
/// The body is empty because all of the paging and filtering input comes from FilterModel.
/// </summary>
public class GetAllUnitQuery : FilterModel
                             , IRequest<BaseCommandResponse<ResultSet<UnitDto>>>
{

}


internal sealed class GetAllUnitQueryHandler : IRequestHandler<GetAllUnitQuery, BaseCommandResponse<ResultSet<UnitDto>>>
{
    #region Field And Ctor
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllUnitQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    } 
    #endregion

    public async Task<BaseCommandResponse<ResultSet<UnitDto>>> Handle(GetAllUnitQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().UnitRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
        return new BaseCommandResponse<ResultSet<UnitDto>>
        {
            Data = data,
        };
    }
}
