/*
 * Defines the request for editing a sale model, along with its handler and validator. The command
 * carries header settings: document types, cash desk, shopping center, service charge, cash limit,
 * payment methods, seven price-list flags and tracking code. It also carries the ids of linked
 * users, POS terminals and wallets. The handler builds a SaleModel entity from these and attaches
 * the links through the static CreateSaleModelCommandHandler.AddLinks used by the create path. It
 * then saves through UpdateAsync. The validator checks only the name and the document type.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.Responses;
using FluentValidation;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Command;

public class UpdateSaleModelCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Identifies the sale model to update. It is passed as the last constructor argument, after
    /// all the settings.
    /// </summary>
    public short Code { get; set; }
    public string Name { get; set; } = null!;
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

    public bool HasPriceList0 { get; set; }

    public bool HasPriceList1 { get; set; }

    public bool HasPriceList2 { get; set; }

    public bool HasPriceList3 { get; set; }

    public bool HasPriceList4 { get; set; }

    public bool HasPriceList5 { get; set; }

    public bool HasPriceList6 { get; set; }

    public bool HasTrackingCode { get; set; }

    /// <summary>
    /// Passed to the entity together with the Poses list. Both the flag and the list are stored.
    /// </summary>
    public bool IsAllPos { get; set; }

    public bool IsAllUser { get; set; }


    /// <summary>
    /// Users, Poses and Wallets start as null under the null-forgiving initializer, so a request
    /// that omits one passes null to AddLinks.
    /// </summary>
    public IEnumerable<int> Users { get; set; } = null!;

    public IEnumerable<long> Poses { get; set; } = null!;

    public IEnumerable<long> Wallets { get; set; } = null!;
    public SaleModelDefaultPaymentDto? DefaultPayment { get; set; }
}

internal sealed class UpdateSaleModelCommandHandler
                            : IRequestHandler<UpdateSaleModelCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateSaleModelCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    /// <summary>
    /// Builds the aggregate under the given code with its user, POS and wallet links; the repository
    /// rewrites the header and replaces the link rows.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(UpdateSaleModelCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The constructor takes 25 positional arguments, many of them bool. Swapping two of the
        // same type still compiles, so the order must match the constructor exactly.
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
                                    request.IsAllUser,
                                    request.Code);

        // Links are added after the entity is built and before UpdateAsync, so the saved aggregate
        // includes them.
        CreateSaleModelCommandHandler.AddLinks(entity, request.Users, request.Poses, request.Wallets);

        await unitOfWork.SaleModelRepository.UpdateAsync(entity);

        // Success is reported once UpdateAsync completes. There is no separate check that a row
        // with this Code existed.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("مدل فروش با موفقیت ویرایش شد")
        };
    }
}

/// <summary>
/// Only Name and DocumentTypeCode have rules. All other fields, including Code and the link lists,
/// reach the handler as given.
/// </summary>
public sealed class UpdateSaleModelCommandValidator : AbstractValidator<UpdateSaleModelCommand>
{
    public UpdateSaleModelCommandValidator(ITranslate translate)
    {


        // NotEmpty fails for null, empty or whitespace-only names, and MaximumLength allows up to
        // 150 characters. Each rule has its own message.
        RuleFor(c => c.Name)
            .NotEmpty()
            .WithMessage(translate.GetValue("عنوان مدل فروش وارد نشده است"))
            .MaximumLength(150)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان مدل فروش بیش از حد مجاز است"));

        // Zero or negative fails, so a document type must be chosen.
        RuleFor(c => c.DocumentTypeCode)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("نوع سند فروش انتخاب نشده است"));

    }
}
