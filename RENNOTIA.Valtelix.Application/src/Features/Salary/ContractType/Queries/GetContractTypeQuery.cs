/*
 * Fetches a single contract type by Code. The handler asks the repository's GetAsync for it and
 * returns the ContractTypeDto as Data, with no message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractType;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractType.Queries;

public class GetContractTypeQuery : IRequest<BaseCommandResponse<ContractTypeDto>>
{
    /// <summary>
    /// Code is passed to the repository unchanged; nothing here rejects zero or negative values.
    /// </summary>
    public int Code { get; set; }
}

internal sealed class GetContractTypeQueryHandler : IRequestHandler<GetContractTypeQuery, BaseCommandResponse<ContractTypeDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetContractTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext) 
    { 
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ContractTypeDto>> Handle(GetContractTypeQuery request, CancellationToken cancellationToken)
    {
        // No validator runs for this query, so an unknown code simply yields whatever the
        // repository returns as Data.
        var result = await _unitOfWorkContext.GetUnitOfWork().ContractTypeRepository.GetAsync(request.Code);
        // Unlike the command handlers, the response carries no message, so callers read only Data.
        return new()
        {
            Data = result
        };
    }

    
}
