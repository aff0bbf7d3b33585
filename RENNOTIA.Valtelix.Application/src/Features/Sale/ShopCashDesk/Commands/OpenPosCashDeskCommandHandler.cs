/*
 * Opens a shop cash desk. It builds a ShopCashDesk entity from the request together with the
 * login's current year and user code, inserts it through the cash desk repository, and returns the
 * new desk's Code with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopCashDesk.Commands;

internal sealed partial class OpenPosCashDeskCommandHandler : IRequestHandler<OpenPosCashDeskCommand, BaseCommandResponse<long>>
{
    #region Fields


    #endregion

    public async Task<BaseCommandResponse<long>> Handle(OpenPosCashDeskCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The constructor receives its arguments in this order; the year and the user code use -1
        // as the fallback for ToShort and ToInt.
        var entity = new Domain.Entities.Sale.ShopCashDesk(
            request.StoreCode,
            request.ShoppingCenterCode,
            request.InitialBalance,
            request.Summary,
            tokenHelper.LoginInfo.CurrentYear.ToShort(-1),
            tokenHelper.LoginInfo.UserCode.ToInt(-1)
        );

        await unitOfWork.PosCashDeskRepository.InsertAsync(entity);

        // Code is read after InsertAsync, so the returned value depends on the insert having set
        // it on this same entity.
        return new BaseCommandResponse<long> { Data = entity!.Code, Message = translate.GetValue("صندوق فروشگاهی با موفقیت ایجاد شد") };
    }

}
