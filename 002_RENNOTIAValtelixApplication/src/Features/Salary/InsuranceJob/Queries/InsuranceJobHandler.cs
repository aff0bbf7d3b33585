using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Queries;
/// <summary>
/// Returns the repository result as is; when no job title has the given code, whatever the
/// repository returns for that case is passed back as Data, with no message added.
/// </summary>
internal sealed class GetInsuranceJobQueryHandler : IRequestHandler<GetInsuranceJobQuery, BaseCommandResponse<InsuranceJobDto>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetInsuranceJobQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<InsuranceJobDto>> Handle(GetInsuranceJobQuery request, CancellationToken cancellationToken)
    {
        var Data = await _unitOfWorkContext.GetUnitOfWork().InsuranceJobRepository.GetAsync(request.Code);

        return new BaseCommandResponse<InsuranceJobDto>() { Data = Data };
    }
}

/// <summary>
/// Search and SelectedCode come from ComboItemParamDto and are handed unchanged to the repository
/// to build a code/name list for a picker.
/// </summary>
public class GetItemsInsuranceJobQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}

/// <summary>
/// Read-only lookup; nothing here is validated, so an empty search goes straight to the repository.
/// </summary>
internal sealed class GetItemsInsuranceJobQueryHandler : IRequestHandler<GetItemsInsuranceJobQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetItemsInsuranceJobQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetItemsInsuranceJobQuery request, CancellationToken cancellationToken)
    {
        var Data = await _unitOfWorkContext.GetUnitOfWork().InsuranceJobRepository.GetItemsAsync(request.Search, request.SelectedCode);

        return new BaseCommandResponse<ResultSet<CodeNameModel>>() { Data = Data };
    }
}
