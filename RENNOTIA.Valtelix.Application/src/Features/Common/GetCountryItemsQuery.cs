/*
 * Lists country code-name pairs: the query inherits Search and SelectedCode from
 * ComboItemParamDto, and the handler passes both to the extended repository and wraps its result
 * set.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common;

public class GetCountryItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}

internal sealed class GetCountryItemsQueryHandler : IRequestHandler<GetCountryItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCountryItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetCountryItemsQuery request, CancellationToken cancellationToken)
    {
        // The unit of work comes from the context on each call; the response sets only Data, so
        // Error and Message keep their defaults.
        var result = await _unitOfWorkContext.GetUnitOfWork().ExtendedRepository.GetCountryItemsAsync(request.Search, request.SelectedCode);
        return new() { Data = result };
    }
}
