/*
 * Returns the highest detail-account-group id for one detail-account level. It maps the level to a
 * fixed ledger code, asks the repository for that ledger's maximum id and returns it as a string
 * in the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Queries;

public class GetDetailAccountGroupMaxIdQuery : IRequest<BaseCommandResponse<string>>
{
    public DetailAccountLevel Level { get; set; }
}

internal sealed class GetDetailAccountGroupMaxIdQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetDetailAccountGroupMaxIdQuery, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<string>> Handle(GetDetailAccountGroupMaxIdQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Three levels have their own fixed ledger code. Any other level maps to 0, which is still
        // passed to the repository.
        var ledgerCode = request.Level switch
        {
            DetailAccountLevel.Project => 992,
            DetailAccountLevel.Reference => 991,
            DetailAccountLevel.POS => 990,
            _ => 0
        };

        var maxId = await unitOfWork.DetailAccountGroupRepository.GetMaxIdAsync(ledgerCode);
        return new BaseCommandResponse<string>
        {
            Data = maxId,
        };
    }
}
