using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Queries;

/// <summary>
/// Paged list of standard descriptions, optionally narrowed to one subsidiary account.
/// </summary>
public class GetAllStandardDescriptionQuery : FilterModel,
    IRequest<BaseCommandResponse<ResultSet<StandardDescriptionDto>>>
{
    public long? SubsidiaryAccountCode { get; set; }
}



internal sealed class
    GetAllStandardDescriptionQueryHandler : IRequestHandler<GetAllStandardDescriptionQuery, BaseCommandResponse<ResultSet<StandardDescriptionDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    /// <summary>
    /// The token helper is injected but is not read in this handler.
    /// </summary>
    private readonly Contracts.IHelpers.ITokenHelper _tokenHelper;

    public GetAllStandardDescriptionQueryHandler(IUnitOfWorkContext unitOfWorkContext, Contracts.IHelpers.ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<StandardDescriptionDto>>> Handle(
        GetAllStandardDescriptionQuery request, CancellationToken cancellationToken)
    {
        // A null subsidiary account code is passed through to the repository as is.
        var result = await _unitOfWorkContext.GetUnitOfWork().StandardDescriptionRepository
            .GetAllAsync(request.SubsidiaryAccountCode, request.Filter, request.Sort, 
                request.PageNo);

        return new BaseCommandResponse<ResultSet<StandardDescriptionDto>> { Data = result };
    }
}
