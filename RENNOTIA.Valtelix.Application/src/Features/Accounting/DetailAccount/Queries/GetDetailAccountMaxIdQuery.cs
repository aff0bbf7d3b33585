/*
 * Returns, through MediatR, the highest detail-account id that the repository reports for one
 * group code, wrapped as response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

public class GetDetailAccountMaxIdQuery : IRequest<BaseCommandResponse<long>>
{
    public long GroupCode { get; set; }
}

internal sealed class GetDetailAccountMaxIdQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetDetailAccountMaxIdQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<long>> Handle(GetDetailAccountMaxIdQuery request, CancellationToken cancellationToken)
    {
        // The group code is passed as given; the handler neither checks it nor adds one to the
        // result.
        var maxId = await _unitOfWorkContext.GetUnitOfWork().DetailAccountRepository.GetMaxIdAsync(request.GroupCode);

        return new BaseCommandResponse<long>
        {
            Data = maxId,
        };
    }
}
