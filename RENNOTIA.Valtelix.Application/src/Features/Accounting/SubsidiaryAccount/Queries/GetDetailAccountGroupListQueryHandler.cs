/*
 * Returns a page of detail account groups through MediatR. The handler resolves the current unit
 * of work on each request and forwards the query's level, filter, sort and page number unchanged
 * to the subsidiary account repository. The repository's result is wrapped as the Data of a
 * BaseCommandResponse, and no other response field is set here.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

public class GetDetailAccountGroupListQueryHandler : IRequestHandler<GetDetailAccountGroupListQuery,  BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>> 
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetDetailAccountGroupListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>> Handle(GetDetailAccountGroupListQuery request, CancellationToken cancellationToken)
    {
        // The unit of work is taken from the context inside Handle rather than stored, so each
        // request uses whatever the context supplies at that moment.
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Filtering, sorting and paging all happen in the repository; this handler adds no checks
        // or mapping of its own.
        var result = await unitOfWork.SubsidiaryAccountRepository.GetDetailAccountGroupsAsync(request.DetailAccountGroupLevel, request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<IEnumerable<DetailAccountGroupDto>>
        {
            Data = result,
        };
    }
}
