/*
 * Updates an existing point of sale through a MediatR handler. The handler rebuilds the aggregate
 * from the request instead of loading it, passing the request's Code as the last constructor
 * argument, and adds the listed users, POS devices and wallets. It hands the whole entity to
 * UpdateAsync, logs an "Edit" entry keyed by the code and returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.PointOfSale;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.PointOfSaleAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Commands;
/// <summary>
/// Adds the target's Code to the shared point-of-sale fields; that Code identifies which record the
/// update applies to.
/// </summary>
public class UpdatePointOfSaleCommand : PointOfSaleParamDto, IRequest<BaseCommandResponse<bool>>
{
    #region props

    public short Code { get; set; }


    #endregion
}
internal sealed class UpdatePointOfSaleCommandHandler : IRequestHandler<UpdatePointOfSaleCommand, BaseCommandResponse<bool>>
{
    #region constructors

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdatePointOfSaleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    #endregion

    #region methods

    public async Task<BaseCommandResponse<bool>> Handle(UpdatePointOfSaleCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork=_unitOfWorkContext.GetUnitOfWork();

        // Built the same way as in the create handler except for the final argument, which carries
        // the existing code instead of null.
        global::RENNOTIA.Valtelix.Domain.Entities.Restaurant.PointOfSaleAggregate.PointOfSale entity = new(request.Name, request.LocationCode, request.CashDeskCode, request.StoreCode,request.IsCash,request.IsPos,request.IsCheque,request.IsWallet,request.IsPaymentGateway,request.IsDebit,request.MaxCash,request.MaxCheque,request.Summary,request.Code);
        // A null list adds no children to the rebuilt entity; what that means for children already
        // stored is decided by UpdateAsync.
        if (request.Users != null)
        {
            foreach (var userCode in request.Users)
            {
                entity.AddUser(userCode);
            }
        }

        if (request.Pos != null)
        {
            foreach (var posCode in request.Pos)
            {
                entity.AddPos(posCode);
            }
        }

        if (request.Wallets != null)
        {
            foreach (var walletCode in request.Wallets)
            {
                entity.AddWallet(walletCode);
            }
        }
        await unitOfWork.PointOfSaleRepository.UpdateAsync(entity);
        // The log entry is keyed by entity.Code and written only after UpdateAsync has completed.
        await unitOfWork.PointOfSaleRepository.InsertLogAsync(_translate.GetValue("ویرایش مرکز فروش"), "Edit", entity.Code.ToString());
        return new()
        {
            Data = true,
            Message = _translate.GetValue("مرکز فروش با موفقیت ویرایش شد")
        };
    }
    #endregion

}
