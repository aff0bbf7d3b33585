/*
 * Returns one page of contract types. The query inherits its Filter, Sort and PageNo from
 * FilterModel. The handler passes those three values unchanged to the repository's GetAllAsync and
 * wraps the ResultSet of ContractTypeDto it gets back as Data, with no message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractType.Queries;

public class GetAllContractTypeQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ContractTypeDto>>>
{

}


internal sealed class GetAllContractTypeQueryHandler : IRequestHandler<GetAllContractTypeQuery, BaseCommandResponse<ResultSet<ContractTypeDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetAllContractTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<ContractTypeDto>>> Handle(GetAllContractTypeQuery request, CancellationToken cancellationToken)
    {
        // Filtering, sorting and paging all happen inside the repository. This handler adds no
        // defaults or checks of its own.
        var result = await _unitOfWorkContext.GetUnitOfWork().ContractTypeRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
        return new()
        {
            Data = result
        };
    }
}
