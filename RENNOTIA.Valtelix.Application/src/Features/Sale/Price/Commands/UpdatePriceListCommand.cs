/*
 * Defines the price-list update request and its handler. The handler turns each incoming row into
 * a PriceList entity holding product, property and unit codes and seven price levels, Price0 to
 * Price6. It hands the whole list to the repository in one UpdateAsync call and then reports
 * success with a translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using FluentValidation;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Price.Commands;

#region --- Update Request ---
public class UpdatePriceListCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<PriceListCommandDto> PriceList { get; set; } = null!;
}
#endregion

#region --- Handler ---
internal sealed class UpdatePriceListCommandHandler : IRequestHandler<UpdatePriceListCommand, BaseCommandResponse<bool>>
{
    #region --- Fields ---
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    #endregion

    #region --- Constructor(s) ---
    public UpdatePriceListCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    #endregion

    #region --- Implementations (IRequestHandler) ---
    public async Task<BaseCommandResponse<bool>> Handle(UpdatePriceListCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var priceList = new List<PriceList>();

        // An empty PriceList produces no entities, and UpdateAsync is still called with the empty
        // list.
        foreach (var item in request.PriceList)
        {
            // The prices are passed by position, Price0 through Price6, so the DTO fields and the
            // constructor parameters must stay in the same order.
            priceList.Add(new PriceList(item.ProductCode, item.PropertyCode, item.UnitCode, item.Price0, item.Price1, item.Price2, item.Price3, item.Price4, item.Price5, item.Price6));
        }

        await unitOfWork.PriceListRepository.UpdateAsync(priceList);

        // Data is true whenever UpdateAsync returns without throwing. No row count or result is
        // checked.
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.InsertPriceListWasSuccessful };
    }
    #endregion
}
#endregion
