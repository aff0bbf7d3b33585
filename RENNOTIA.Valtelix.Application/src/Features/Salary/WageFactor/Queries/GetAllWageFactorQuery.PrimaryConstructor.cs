/*
 * Returns one page of wage factors. The query inherits filter, sort and page number from
 * FilterModel. The handler passes them unchanged to the wage factor repository of the current unit
 * of work and wraps the result set in a response, without checking or reshaping it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Queries;

public class GetAllWageFactorQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<WageFactorDto>>>;

internal sealed class GetAllWageFactorQueryHandler(IUnitOfWorkContext unitOfWorkContext) :
    IRequestHandler<GetAllWageFactorQuery, BaseCommandResponse<ResultSet<WageFactorDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<WageFactorDto>>> Handle(GetAllWageFactorQuery request, CancellationToken cancellationToken)
    {
        var data = await unitOfWorkContext.GetUnitOfWork().WageFactorRepository.GetAllAsync(filter: request.Filter,
            sort: request.Sort, pageNo: request.PageNo);

            

        return new BaseCommandResponse<ResultSet<WageFactorDto>> { Data = data };
    }
}
