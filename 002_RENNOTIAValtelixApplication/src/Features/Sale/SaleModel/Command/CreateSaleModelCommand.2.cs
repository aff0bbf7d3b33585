using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.SaleModelAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Command;

/// <summary>
/// Input for a new sale model; the new code is returned in Data.
/// </summary>
public class CreateSaleModelCommand : IRequest<BaseCommandResponse<short>>
{
    public string Name { get; set; }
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
    /// Users, Poses and Wallets are optional; null means none are linked, and duplicates are passed
    /// on to the entity as given.
    /// </summary>
    public IEnumerable<int>? Users { get; set; }
    public IEnumerable<long>? Poses { get; set; }
    public IEnumerable<long>? Wallets { get; set; }
}

/// <summary>
/// Only Name and DocumentTypeCode are checked here; codes, amounts and payment flags reach the
/// entity unchecked.
/// </summary>
public sealed class CreateSaleModelCommandValidator : AbstractValidator<CreateSaleModelCommand>
{
    public CreateSaleModelCommandValidator(ITranslate translate)
    {
        // Name must be non-empty and at most 150 characters.
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("عنوان مدل فروش وارد نشده است"))
            .MaximumLength(150).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان مدل فروش بیش از حد مجاز است"));
        // A DocumentTypeCode of 0 or below means no sale document type was chosen.
        RuleFor(c => c.DocumentTypeCode).GreaterThan(0).WithMessage(translate.GetValue("نوع سند فروش انتخاب نشده است"));
    }
}

internal sealed class CreateSaleModelCommandHandler : IRequestHandler<CreateSaleModelCommand, BaseCommandResponse<short>>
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

        // The trailing 0 is passed as the last constructor argument as it stands; Data returns
        // entity.Code as read after InsertAsync.
        var entity = new Domain.Entities.Sale.SaleModelAggregate.SaleModel(request.Name, request.DocumentTypeCode,
            request.CashDeskCode, request.ShoppingCenterCode, request.ReserveDocumentTypeCode, request.HasServiceCharge,
            request.ServiceChargeAmount, request.ServiceChargeIsPercent, request.MaxCashAmount, request.CanPayByCash,
            request.CanPayByPos, request.CanPayByGateway, request.CanPayByWallet, request.CanPayByDebit, request.HasPriceList0,
            request.HasPriceList1, request.HasPriceList2, request.HasPriceList3, request.HasPriceList4, request.HasPriceList5,
            request.HasPriceList6, request.HasTrackingCode, 0);

        // Links are attached before insert so they are stored together with the sale model.
        if (request.Users != null)
            foreach (var user in request.Users)
                entity.AddUser((int)user);
        
        if (request.Poses != null)
            foreach (var pos in request.Poses)
                entity.AddPos(pos);

        if (request.Wallets != null)
            foreach (var wallet in request.Wallets)
                entity.AddWallet(wallet);

        // Data is read from entity.Code only after this insert completes.
        await unitOfWork.SaleModelRepository.InsertAsync(entity);

        return new BaseCommandResponse<short> { Data = entity.Code, Message = _translate.GetValue("مدل فروش با موفقیت ثبت شد") };
    }
}
