/*
 * Answers GetInsuranceJobQuery by passing the requested Code to InsuranceJobRepository.GetAsync on
 * the current unit of work. Whatever it returns becomes the response Data as is, with no message
 * set, so a missing job shows up however GetAsync reports it.
 */
using MediatR;
#nullable disable
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Queries;

internal sealed class GetInsuranceJobQueryHandler : IRequestHandler<GetInsuranceJobQuery, BaseCommandResponse<InsuranceJobDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetInsuranceJobQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<InsuranceJobDto>> Handle(GetInsuranceJobQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().InsuranceJobRepository.GetAsync(request.Code);
        return new BaseCommandResponse<InsuranceJobDto> { Data = data };
    }
}
