using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

/// <summary>
/// کوئری ای برای گرفتن موجودی ی یک کالا بر اساس انبار
/// </summary>
public class GetProductInventoryQuery : IRequest<BaseCommandResponse<decimal>>
{
    /// <summary>
    /// کد کالا
    /// </summary>
    public long Code { get; set; }
    /// <summary>
    /// کد ویژگی کالا
    /// </summary>
    public long? PropertyCode { get; set; }
    /// <summary>
    /// کد واحد
    /// </summary>
    public long UnitCode { get; set; }
    /// <summary>
    /// کد انبار
    /// </summary>
    public long StoreCode { get; set; }
    /// <summary>
    /// تا تاریخ
    /// </summary>
    public DateTime? ToDate { get; set; }
}
/// <summary>
/// هندلر کوئری گرفتن موجودی ی کالا بر اساس انبار
/// </summary>
internal sealed class GetProductInventoryQueryHandler : IRequestHandler<GetProductInventoryQuery, BaseCommandResponse<decimal>>
{
    IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    public GetProductInventoryQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    /// <summary>
    /// Stock of one product in one unit, with an optional property, in one store up to ToDate,
    /// within the logged-in year.
    /// </summary>
    public async Task<BaseCommandResponse<decimal>> Handle(GetProductInventoryQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        // A missing ToDate means stock up to now, read from the server's local clock. The year
        // still comes from the caller's login.
        var result = await unitOfWork.ProductRepository.GetInventoryAsync(currentYear, request.ToDate ?? DateTime.Now, request.StoreCode, request.UnitCode, request.Code, request.PropertyCode);
        return new()
        {
            Data = result
        };

    }
}
