/*
 * Returns the distinct order addresses stored for a customer. A CustomerCode of 0 is replaced by
 * the default customer from the key-value settings, and the address list comes from the ordering
 * repository.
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

internal sealed class GetDistinctOrderAddressQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    : IRequestHandler<GetDistinctOrderAddressQuery, BaseCommandResponse<List<string>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly IMediator _mediator = mediator;

    public async Task<BaseCommandResponse<List<string>>> Handle(GetDistinctOrderAddressQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        //Default customer code
        var keyValue = await _mediator.Send(new GetKeyValueQuery() { Key = "DefaultCustomer" }, cancellationToken);
        // The stored setting is read as a long with -1 as the fallback argument, so a missing or
        // unparsable setting does not yield a real customer code.
        long defaultCustomerCode = keyValue.Data.ToLong(-1);

        // Only 0 triggers the default. Any other value, including a negative one, is used as
        // given.
        long customerCode = request.CustomerCode == 0 ? defaultCustomerCode : request.CustomerCode;

        List<string> list = await unitOfWork.OrderingRepository.GetDistinctAddress(customerCode);
        var response = new BaseCommandResponse<List<string>>()
        {
            Data = list
        };
        return response;
    }
}
