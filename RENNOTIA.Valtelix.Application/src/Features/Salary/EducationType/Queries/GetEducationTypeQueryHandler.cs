/*
 * Handles GetEducationTypeQuery by passing its Code to the education type repository's GetAsync.
 * It returns the EducationTypeDto it receives as Data, with no message and no checks of its own.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.EducationType;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.EducationType.Queries;

internal sealed class GetEducationTypeQueryHandler : IRequestHandler<GetEducationTypeQuery, BaseCommandResponse<EducationTypeDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetEducationTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext) 
    { 
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<EducationTypeDto>> Handle(GetEducationTypeQuery request, CancellationToken cancellationToken)
    {
        // A code the repository cannot match yields whatever GetAsync returns as Data; nothing
        // here turns that into an error.
        var result = await _unitOfWorkContext.GetUnitOfWork().EducationTypeRepository.GetAsync(request.Code);
        return new()
        {
            Data = result
        };
    }
}
