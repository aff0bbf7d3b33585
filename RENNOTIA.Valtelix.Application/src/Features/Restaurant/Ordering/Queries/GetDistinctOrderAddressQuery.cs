/*
 * Returns the distinct addresses recorded on orders for one customer, as the repository's
 * GetDistinctAddress gives them. A CustomerCode of 0 means no customer was given, so the code
 * stored under the DefaultCustomer key is used instead.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetDistinctOrderAddressQuery : IRequest<BaseCommandResponse<List<string>>>
{
    public long CustomerCode { get; set; }
}



internal sealed class GetDistinctOrderAddressQueryHandler : IRequestHandler<GetDistinctOrderAddressQuery, BaseCommandResponse<List<string>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    public GetDistinctOrderAddressQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<List<string>>> Handle(GetDistinctOrderAddressQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Only this lookup receives the cancellation token.
        var defaultCustomer = (await _mediator.Send(new GetKeyValueQuery { Key = "DefaultCustomer" }, cancellationToken)).Data;

        // For example, CustomerCode 0 with a stored default of 15 queries customer 15; any
        // non-zero code is used as given.
        long custCode = request.CustomerCode == 0 ? defaultCustomer.ToLong(-1) : request.CustomerCode;

        var data = await unitOfWork.OrderingRepository.GetDistinctAddress(custCode);

        return new BaseCommandResponse<List<string>>() { Data = data };
    }
}
