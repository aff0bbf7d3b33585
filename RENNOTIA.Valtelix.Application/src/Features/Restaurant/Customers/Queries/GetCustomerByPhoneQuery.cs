/*
 * Looks up a restaurant customer by phone number through the correspondent repository of the
 * current unit of work. The result goes into a command response without further checks.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Customer;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Customers.Queries;

public class GetCustomerByPhoneQuery :
    IRequest<BaseCommandResponse<CustomerDto>>
{
    public string Phone { get; set; } = null!;
}

internal sealed class GetCustomerByPhoneQueryHandler(
    IUnitOfWorkContext unitOfWorkContext
) : IRequestHandler<GetCustomerByPhoneQuery, BaseCommandResponse<CustomerDto>>
{
    readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<CustomerDto>> Handle(GetCustomerByPhoneQuery request, CancellationToken cancellationToken)
    {
        // The phone string is passed exactly as received, with no trimming or reformatting here,
        // so the repository alone decides how it matches.
        var data = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetCustomerByPhone(
            request.Phone
        );

        // Data is set directly from the repository. Whatever it returns when no customer matches
        // is passed on as is.
        return new BaseCommandResponse<CustomerDto>
        {
            Data = data
        };
    }
}
