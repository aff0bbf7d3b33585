/*
 * Returns one page of wage rulings, optionally narrowed to one person. The query carries the
 * filter, sort and page number inherited from FilterModel plus PersonnelCode, and the handler
 * forwards them unchanged to the repository and wraps the result set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;
namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Queries;

public class GetAllWageRulingQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<WageRulingDto>>>
{
/// <summary>
/// Null puts no person restriction in place at this layer; the value is passed as is to
/// GetAllAsync.
/// </summary>
public long? PersonnelCode { get; set; }
}


internal sealed class GetAllWageRulingQueryHandler : IRequestHandler<GetAllWageRulingQuery, BaseCommandResponse<ResultSet<WageRulingDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetAllWageRulingQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<WageRulingDto>>> Handle(GetAllWageRulingQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().WageRulingRepository.GetAllAsync(request.PersonnelCode, request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<WageRulingDto>>()
        {
            Data = data
        };
    }
}
