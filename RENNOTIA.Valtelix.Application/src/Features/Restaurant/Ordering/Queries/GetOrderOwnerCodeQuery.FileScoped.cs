/*
 * Looks up which user inserted an order: the query carries an invoice serial and a fiscal year,
 * and the handler passes both to the ordering repository's GetInsertedUser and wraps the returned
 * long in a BaseCommandResponse.
 */
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetOrderOwnerCodeQuery : IRequest<BaseCommandResponse<long>>
{
    public long InvoiceSerial { get; set; }
    public short FiscalYear { get; set; }
}

internal sealed class GetOrderOwnerCodeQueryHandler : IRequestHandler<GetOrderOwnerCodeQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetOrderOwnerCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<long>> Handle(GetOrderOwnerCodeQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // No fiscal-year default is applied here, so a zero FiscalYear reaches the repository
        // unchanged.
        var result = await unitOfWork.OrderingRepository.GetInsertedUser(request.InvoiceSerial, request.FiscalYear);
        return new BaseCommandResponse<long>
        {
            Data = result
        };
    }
}
