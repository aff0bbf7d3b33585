/*
 * Reports whether a product has a variable-rate unit. The handler hands the optional Code to the
 * product repository and wraps the boolean it returns in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class IsVariableRateUnitProductExistsQuery : IRequest<BaseCommandResponse<bool>>
{
    public long? Code { get; set; }
}

internal sealed class IsVariableRateUnitProductExistsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<IsVariableRateUnitProductExistsQuery, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<bool>> Handle(IsVariableRateUnitProductExistsQuery request, CancellationToken cancellationToken)
    {
        // A null Code reaches the repository as null; how that case is answered is left entirely
        // to the repository.
        var isVariableRateUnitExist = await _unitOfWorkContext.GetUnitOfWork().ProductRepository.IsVariableRateUnitExistsAsync(request.Code);

        return new BaseCommandResponse<bool>()
        {
            Data = isVariableRateUnitExist
        };
    }
}
