/*
 * Lists incoming warehouse document items tied to purchases and prepares them for display. The
 * handler fetches the list from the warehouse document repository. Each item then gets its local
 * date text filled in. Its prime cost is rounded to the decimal count configured for the base
 * currency of the logged-in user.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ManualRial;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ManualRial.Queries;

public class GetAllWareHoueInBaseOnPurchaseQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<DocumentItemRialDto>>>
{

}

internal sealed class GetAllWareHoueInBaseOnPurchaseQueryHandler : IRequestHandler<GetAllWareHoueInBaseOnPurchaseQuery, BaseCommandResponse<ResultSet<DocumentItemRialDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetAllWareHoueInBaseOnPurchaseQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<DocumentItemRialDto>>> Handle(GetAllWareHoueInBaseOnPurchaseQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var resultSet = await unitOfWork.WareHouseDocumentRepository.GetInListBaseOnPurchaseAsync();
        // The decimal count is read once from the login token and applied to every item in the
        // loop below.
        var baseCurrencyDecimalCount = _tokenHelper.LoginInfo.BaseCurrencyDecimalCount;

        foreach (var item in resultSet.Result)
        {
            item.DocumentDateLocal = item.DocumentDate.GetSystemDate();

            // Math.Round rounds midpoints to even by default; for example, at 0 decimals 2.5
            // becomes 2 and 3.5 becomes 4.
            item.PrimeCost = Math.Round(item.PrimeCost, baseCurrencyDecimalCount);
        }

        return new BaseCommandResponse<ResultSet<DocumentItemRialDto>>
        {
            Data = resultSet
        };
    }
}
