/*
 * Loads one waiting list by code and fills in two derived amounts on each item before returning
 * it. Net price is the sum price minus the discount plus tax and toll. Value added is tax plus
 * toll.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.WaitingList;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.WaitingList.Queries;

public class GetWaitingListQuery : IRequest<BaseCommandResponse<WaitingListDto>>
{
    public long Code { get; set; }
}

internal sealed class GetWaitingListQueryHandler : IRequestHandler<GetWaitingListQuery, BaseCommandResponse<WaitingListDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetWaitingListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<WaitingListDto>> Handle(GetWaitingListQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().WaitingListRepository.GetAsync(request.Code);

        // When no waiting list matches, the item loop is skipped and Data is returned as null.
        if (result is not null)
        {
            foreach (var item in result.Items)
            {
                // Overwrites any stored net price. For example, sum 100, discount 10, tax 9 and
                // toll 3 give 102, and the next line sets value added to 12.
                item.NetPrice = item.SumPrice.ToDecimal() - item.Discount.ToDecimal() + item.Tax.ToDecimal() + item.Toll.ToDecimal();
                item.ValueAdded = item.Tax.ToDecimal() + item.Toll.ToDecimal();
            }
        }
        return new BaseCommandResponse<WaitingListDto> { Data = result };
    }
}
