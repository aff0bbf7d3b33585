/*
 * Looks up a customer by phone number through the correspondent repository and returns the
 * CustomerDto in a BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Customer;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Customers.Queries;

public class GetCustomerByPhoneQuery : IRequest<BaseCommandResponse<CustomerDto>>
{
    public string Phone { get; set; }
}

internal sealed class GetCustomerByPhoneQueryHandler : IRequestHandler<GetCustomerByPhoneQuery, BaseCommandResponse<CustomerDto>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetCustomerByPhoneQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CustomerDto>> Handle(GetCustomerByPhoneQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The phone string reaches the repository exactly as given; nothing here trims or
        // normalises it, so all matching rules live in GetCustomerByPhone.
        var result = await unitOfWork.CorrespondentRepository.GetCustomerByPhone(request.Phone);

        return new BaseCommandResponse<CustomerDto>() { Data = result };
    }
}
