/*
 * Loads one customer by long code through the correspondent repository's GetCustomerByCode and
 * returns it as Data of a BaseCommandResponse. It differs from the phone lookup only in the key
 * and the repository method it uses.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Customer;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Customers.Queries;

public class GetCustomerQuery : IRequest<BaseCommandResponse<CustomerDto>>
{
    public long Code { get; set; }
}

internal sealed class GetCustomerQueryHandler : IRequestHandler<GetCustomerQuery, BaseCommandResponse<CustomerDto>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetCustomerQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CustomerDto>> Handle(GetCustomerQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var result = await unitOfWork.CorrespondentRepository.GetCustomerByCode(request.Code);

        return new BaseCommandResponse<CustomerDto>() { Data = result };
    }
}
