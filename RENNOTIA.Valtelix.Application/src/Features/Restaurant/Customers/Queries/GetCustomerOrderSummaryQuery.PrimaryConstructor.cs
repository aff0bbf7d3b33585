/*
 * Fetches the order summary for one customer, named by its numeric Code, from the correspondent
 * repository of the current unit of work and returns it as the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Customer;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Customers.Queries;

public class GetCustomerOrderSummaryQuery :
    IRequest<BaseCommandResponse<CustomerOrderSummaryDto>>
{
    /// <summary>
    /// Code is 0 when not supplied, and nothing here rejects that value before the lookup.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class GetCustomerOrderSummaryQueryHandler(
    IUnitOfWorkContext unitOfWorkContext
) : IRequestHandler<GetCustomerOrderSummaryQuery, BaseCommandResponse<CustomerOrderSummaryDto>>
{
    readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<CustomerOrderSummaryDto>> Handle(GetCustomerOrderSummaryQuery request, CancellationToken cancellationToken)
    {
        // The cancellation token is not passed to this repository call.
        var data = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetCustomerOrderSummary(request.Code);

        return new BaseCommandResponse<CustomerOrderSummaryDto>
        {
            Data = data
        };
    }
}
