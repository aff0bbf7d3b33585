using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopCashDesk.Commands;

/// <summary>
/// Opens a shop cash desk. The fiscal year and user come from the login token, not from the
/// request.
/// </summary>
public class OpenPosCashDeskCommand : IRequest<BaseCommandResponse<long>>
{
    public long StoreCode { get; set; }

    public short? ShoppingCenterCode { get; set; }
    public decimal InitialBalance { get; set; }
    public string? Summary { get; set; }
}

#region --- Handler ---
internal sealed class OpenPosCashDeskCommandHandler : IRequestHandler<OpenPosCashDeskCommand, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext unitOfWorkContext;
    private ITokenHelper tokenHelper;
    private ITranslate translate;
    public OpenPosCashDeskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.tokenHelper = tokenHelper;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(OpenPosCashDeskCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The desk is stamped with the current login's year and user code.
        // OpenPosCashDeskValidator filters existing desks by that same user code.
        var cashDesk = new RENNOTIA.Valtelix.Domain.Entities.Sale.ShopCashDesk(request.StoreCode, request.ShoppingCenterCode,
            request.InitialBalance, request.Summary, tokenHelper.LoginInfo.CurrentYear.ToShort(), tokenHelper.LoginInfo.UserCode.ToInt());

        // Code is read only after the insert, so the response carries the value it holds once
        // InsertAsync completes.
        await unitOfWork.PosCashDeskRepository.InsertAsync(cashDesk);

        return new BaseCommandResponse<long>()
        {
            Data = cashDesk.Code,
            Message = translate.GetValue("صندوق فروشگاهی با موفقیت ایجاد شد")
        };
    }
}
#endregion
