/*
 * Returns one page of standard descriptions, optionally narrowed by subsidiary account code, using
 * the filter, sort and page number from FilterModel. The handler forwards these straight to the
 * repository and wraps the result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Queries;

public class GetAllStandardDescriptionQuery : FilterModel,
    IRequest<BaseCommandResponse<ResultSet<StandardDescriptionDto>>>
{
    /// <summary>
    /// Nullable; it is passed to GetAllAsync as is, null included.
    /// </summary>
    public long? SubsidiaryAccountCode { get; set; }
}

internal sealed partial class GetAllStandardDescriptionQueryHandler
    : IRequestHandler<GetAllStandardDescriptionQuery, BaseCommandResponse<ResultSet<StandardDescriptionDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllStandardDescriptionQueryHandler(IUnitOfWorkContext unitOfWorkContext,
                                                 ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<StandardDescriptionDto>>>
        Handle(GetAllStandardDescriptionQuery request,
               CancellationToken cancellationToken)
    {
        // No fiscal year is passed here, unlike the reference-document queries, so the query
        // covers rows of every year.
        var data = await _unitOfWorkContext.GetUnitOfWork()
                                           .StandardDescriptionRepository
                                           .GetAllAsync(request.SubsidiaryAccountCode, request.Filter, request.Sort, request.PageNo);

        return new()
        {
            Data = data
        };
    }
}
