/*
 * Creates a point of sale from a request through a MediatR handler. The handler builds the domain
 * aggregate from the request's fields and adds any listed users, POS devices and wallets. It
 * inserts the aggregate through the unit of work's repository and writes an "Ins" log entry keyed
 * by the entity code. It then returns that code with a translated success message.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.PointOfSale;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.PointOfSaleAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Commands;
/// <summary>
/// Carries all fields from PointOfSaleParamDto and adds none of its own; the response data is the
/// created point of sale's short code.
/// </summary>
public class CreatePointOfSaleCommand : PointOfSaleParamDto, IRequest<BaseCommandResponse<short>>
{

}
internal sealed class CreatePointOfSaleCommandHandler : IRequestHandler<CreatePointOfSaleCommand,BaseCommandResponse<short>>
{
    #region constructors

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreatePointOfSaleCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    #endregion

    #region methods

    public async Task<BaseCommandResponse<short>> Handle(CreatePointOfSaleCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork=_unitOfWorkContext.GetUnitOfWork();
        // The last constructor argument is null here, while the update handler passes the
        // request's Code in that place.
        global::RENNOTIA.Valtelix.Domain.Entities.Restaurant.PointOfSaleAggregate.PointOfSale entity = new(request.Name, request.LocationCode, request.CashDeskCode, request.StoreCode,request.IsCash,request.IsPos,request.IsCheque,request.IsWallet,request.IsPaymentGateway,request.IsDebit,request.MaxCash,request.MaxCheque,request.Summary,null);
        // Each list is optional: a null list adds nothing, and each element of a non-null list is
        // passed to the entity one at a time, in list order.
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

        // Insert runs before the log, so both the log entry and the returned Data read entity.Code
        // after insertion.
        await unitOfWork.PointOfSaleRepository.InsertAsync(entity);
        await unitOfWork.PointOfSaleRepository.InsertLogAsync(_translate.GetValue("ایجاد مرکز فروش جدید"), "Ins", entity.Code.ToString());
        return new()
        {
            Data = entity.Code,
            Message = _translate.GetValue("مرکز فروش جدید با موفقیت ایجاد شد")
        };
    }
    #endregion

}
