/*
 * Creates a new sale model from a flat request and stores it. The handler passes the request's
 * settings to the SaleModel constructor in the order the command declares them. AddLinks then
 * attaches the user, POS and wallet codes, so the links are already on the entity when InsertAsync
 * receives it. The response carries entity.Code, read after the insert, together with a message
 * looked up through ITranslate.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.SaleModelAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Command;

/// <summary>
/// Request holding every setting of a new sale model; its handler answers with the new model's
/// short code.
/// </summary>
public class CreateSaleModelCommand : IRequest<BaseCommandResponse<short>>
{
    /// <summary>
    /// default! only silences the nullable warning; the property stays null until a caller sets it.
    /// </summary>
    public string Name { get; set; } = default!;

    public int DocumentTypeCode { get; set; }
    public int? CashDeskCode { get; set; }
    public short? ShoppingCenterCode { get; set; }
    public int? ReserveDocumentTypeCode { get; set; }
    public bool HasServiceCharge { get; set; }
    public decimal? ServiceChargeAmount { get; set; }
    public bool ServiceChargeIsPercent { get; set; }
    public decimal? MaxCashAmount { get; set; }
    public bool CanPayByCash { get; set; }
    public bool CanPayByPos { get; set; }
    public bool CanPayByGateway { get; set; }
    public bool CanPayByWallet { get; set; }
    public bool CanPayByDebit { get; set; }
    /// <summary>
    /// The seven price-list flags start at false, which is also the bool default, so an omitted
    /// flag sends false to the entity.
    /// </summary>
    public bool HasPriceList0 { get; set; } = false;
    public bool HasPriceList1 { get; set; } = false;
    public bool HasPriceList2 { get; set; } = false;
    public bool HasPriceList3 { get; set; } = false;
    public bool HasPriceList4 { get; set; } = false;
    public bool HasPriceList5 { get; set; } = false;
    public bool HasPriceList6 { get; set; } = false;
    public bool HasTrackingCode { get; set; }

    /// <summary>
    /// These flags go to the entity as given, and the handler still attaches the Users and Poses
    /// lists whether or not a flag is true.
    /// </summary>
    public bool IsAllPos { get; set; }
    public bool IsAllUser { get; set; }
    /// <summary>
    /// Users, Poses and Wallets have no initializer, so they are null when the caller omits them;
    /// AddLinks skips null lists.
    /// </summary>
    public IEnumerable<int> Users { get; set; }
    public IEnumerable<long> Poses { get; set; }
    public IEnumerable<long> Wallets { get; set; }
}

internal sealed class CreateSaleModelCommandHandler
                            : IRequestHandler<CreateSaleModelCommand, BaseCommandResponse<short>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateSaleModelCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<short>> Handle(CreateSaleModelCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Arguments are positional. Several bool parameters sit next to each other, so swapping
        // two would still compile. Any change to the constructor's parameters must be mirrored
        // here in the same order.
        var entity = new Domain.Entities.Sale.SaleModelAggregate.SaleModel(
                                    request.Name,
                                    request.DocumentTypeCode,
                                    request.CashDeskCode,
                                    request.ShoppingCenterCode,
                                    request.ReserveDocumentTypeCode,
                                    request.HasServiceCharge,
                                    request.ServiceChargeAmount,
                                    request.ServiceChargeIsPercent,
                                    request.MaxCashAmount,
                                    request.CanPayByCash,
                                    request.CanPayByPos,
                                    request.CanPayByGateway,
                                    request.CanPayByWallet,
                                    request.CanPayByDebit,
                                    request.HasPriceList0,
                                    request.HasPriceList1,
                                    request.HasPriceList2,
                                    request.HasPriceList3,
                                    request.HasPriceList4,
                                    request.HasPriceList5,
                                    request.HasPriceList6,
                                    request.HasTrackingCode,
                                    request.IsAllPos,
                                    request.IsAllUser);

        // Links are attached before InsertAsync so the repository receives the entity with them in
        // place.
        AddLinks(entity, request.Users, request.Poses, request.Wallets);

        await unitOfWork.SaleModelRepository.InsertAsync(entity);

        // entity.Code is read after the insert is awaited, so the caller gets whatever value the
        // entity holds at that point.
        return new BaseCommandResponse<short>
        {
            Data = entity.Code,
            Message = _translate.GetValue("مدل فروش با موفقیت ثبت شد")
        };
    }

    /// <summary>
    /// Attaches the user, POS and wallet links of a sale model. Null lists are skipped. Duplicate
    /// codes reach AddUser, AddPos and AddWallet as given, because nothing here filters them.
    /// </summary>
    internal static void AddLinks(Domain.Entities.Sale.SaleModelAggregate.SaleModel entity,
                                  IEnumerable<int> users, IEnumerable<long> poses, IEnumerable<long> wallets)
    {
        // Each list is enumerated exactly once here; a lazily built sequence runs at this point.
        if (users != null)
        {
            foreach (var userCode in users)
            {
                entity.AddUser(userCode);
            }
        }

        if (poses != null)
        {
            foreach (var poseCode in poses)
            {
                entity.AddPos(poseCode);
            }
        }

        if (wallets != null)
        {
            foreach (var walletCode in wallets)
            {
                entity.AddWallet(walletCode);
            }
        }
    }
}
