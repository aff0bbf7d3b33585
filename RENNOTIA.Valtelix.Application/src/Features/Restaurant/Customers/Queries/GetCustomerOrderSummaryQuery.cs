/*
 * Returns the order summary of one customer, identified by its long code. It calls the
 * correspondent repository's GetCustomerOrderSummary and wraps the CustomerOrderSummaryDto in a
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Customer;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Customers.Queries;

public class GetCustomerOrderSummaryQuery : IRequest<BaseCommandResponse<CustomerOrderSummaryDto>>
{
    public long Code { get; set; }
}

internal sealed class GetCustomerOrderSummaryQueryHandler : IRequestHandler<GetCustomerOrderSummaryQuery, BaseCommandResponse<CustomerOrderSummaryDto>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetCustomerOrderSummaryQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CustomerOrderSummaryDto>> Handle(GetCustomerOrderSummaryQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Neither the code nor the returned summary is checked, so the response Data is exactly
        // what the repository yields.
        var result = await unitOfWork.CorrespondentRepository.GetCustomerOrderSummary(request.Code);

        return new BaseCommandResponse<CustomerOrderSummaryDto>() { Data = result };
    }
}
