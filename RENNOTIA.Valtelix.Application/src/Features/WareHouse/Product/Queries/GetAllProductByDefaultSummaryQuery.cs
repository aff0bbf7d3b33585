/*
 * Handles a request for products matching one default summary code by passing that code to the
 * product repository's GetAllByDefaultSummaryAsync and returning its code-and-name result set
 * unchanged in the response's Data, with no message and no checking of the code itself.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetAllProductByDefaultSummaryQuery : IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    public short DefaultSummaryCode { get; set; }
}

internal sealed class GetAllProductByDefaultSummaryQueryHandler : IRequestHandler<GetAllProductByDefaultSummaryQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllProductByDefaultSummaryQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetAllProductByDefaultSummaryQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The unit of work is fetched from the context on each call rather than held by the
        // handler.
        var result = await unitOfWork.ProductRepository.GetAllByDefaultSummaryAsync(request.DefaultSummaryCode);

        return new BaseCommandResponse<ResultSet<CodeNameModel>>() { Data = result };
    }
}
