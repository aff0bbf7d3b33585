/*
 * Answers a paged, filtered list of wage factors. The handler takes the filter, sort and page
 * number inherited from FilterModel, passes them to WageFactorRepository.GetAllAsync and wraps the
 * result, which may be null, in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Queries;

public class GetAllWageFactorQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<WageFactorDto>?>>
{
}

internal sealed class GetAllWageFactorQueryHandler : IRequestHandler<GetAllWageFactorQuery, BaseCommandResponse<ResultSet<WageFactorDto>?>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllWageFactorQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<WageFactorDto>?>> Handle(GetAllWageFactorQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The first argument is passed as null, so the only narrowing here comes from
        // request.Filter, request.Sort and request.PageNo.
        var result = await unitOfWork.WageFactorRepository.GetAllAsync(null, request.Filter, request.Sort, request.PageNo);
        
        return new BaseCommandResponse<ResultSet<WageFactorDto>?>
        {
            Data = result
        };
    }
}
