/*
 * Supplies code-and-name pairs for a selection list of contract types. The query inherits Search
 * and SelectedCode from ComboItemParamDto. The handler forwards both to the repository's
 * GetItemsAsync and returns the ResultSet of CodeNameModel as Data.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractType.Queries;

public class GetContractTypeItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}

internal sealed class GetContractTypeItemsQueryHandler : IRequestHandler<GetContractTypeItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetContractTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetContractTypeItemsQuery request, CancellationToken cancellationToken)
    {
        // Search and SelectedCode go through as received, so any handling of an empty search or an
        // absent selected code is left to GetItemsAsync.
        var result = await _unitOfWorkContext.GetUnitOfWork().ContractTypeRepository.GetItemsAsync(request.Search, request.SelectedCode);
        return new()
        {
            Data = result
        };
    }
}
