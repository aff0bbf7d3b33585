/*
 * Prices a list of requested products for a sales document. Handle first loads three lookups:
 * every price list row grouped by product and property, the discount rows returned for the
 * request's date and price list type grouped the same way, and the value-added-tax rows for the
 * date and document type keyed by product code alone. Each requested product then takes its unit
 * price from the column matching the price list type, its tax figures, and a discount chosen by
 * list code or by date range. Fee is the price without any included tax, and the discount amount
 * is computed on Fee and rounded to the base currency's decimal count.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.DiscountList;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ValueAddedTax;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class CalculateProductPriceQuery : IRequest<BaseCommandResponse<IEnumerable<ProductPriceDto>>>
{
    public IEnumerable<ProductPriceParamDto> Products { get; set; }

    public DateTime Date { get; set; }
    public short PriceListTypeCode { get; set; }
    public short? DiscountListCode { get; set; }
    public int DocumentTypeCode { get; set; }
}

internal sealed class CalculateProductPriceQueryHandler : IRequestHandler<CalculateProductPriceQuery, BaseCommandResponse<IEnumerable<ProductPriceDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public CalculateProductPriceQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<IEnumerable<ProductPriceDto>>> Handle(CalculateProductPriceQuery request, CancellationToken cancellationToken)
    {
        // Null when there is no login info; Convert.ToInt32 then yields 0, so discounts round to
        // whole units.
        var baseDecimalCount = _tokenHelper.LoginInfo?.BaseCurrencyDecimalCount;
        var priceDictionary = await GeneratePriceDictionary();
        var discountDictionary = await GenerateDiscountDictionary(request.Date, request.PriceListTypeCode);
        var taxDictionary = await GenerateValueAddedTaxDictionary(request.Date, request.DocumentTypeCode);
        var result = new List<ProductPriceDto>();
        foreach (var param in request.Products)
        {
            var entity = new ProductPriceDto() { Code = param.Code, PropertyCode = param.PropertyCode, UnitCode = param.UnitCode };
            // Same key shape as the price and discount lookups: product 12 with property 3 gives
            // "12|3", and with no property just "12".
            string key = param.Code.ToString() + (param.PropertyCode.HasValue ? "|" + param.PropertyCode.ToString() : "");
            if (discountDictionary.TryGetValue(key, out var discounts))
            {
                // With a discount list code, only the row of that code counts, and a missing one
                // leaves a zero discount. Without it, the later OrderByDescending becomes the
                // primary order, so the row with the latest ToDate wins, with ties going to the
                // earliest FromDate.
                var discount = request.DiscountListCode.HasValue ? discounts.FirstOrDefault(x => x.Code == request.DiscountListCode) : discounts.OrderBy(x => x.FromDate).OrderByDescending(x => x.ToDate).FirstOrDefault();
                entity.Discount = discount?.Amount ?? 0;
                entity.DiscountIsPercent = discount?.IsPercent ?? false;
            }
            // Tax is looked up by product code alone, so every property of a product shares one
            // tax row.
            if (taxDictionary.TryGetValue(entity.Code, out var tax))
            {
                entity.Tax = tax.Tax;
                entity.Toll = tax.Toll;
                entity.TaxTypeCode = tax.Code;
                entity.TaxInPrice = tax.ProductTaxInPrice;
            }
            if (priceDictionary.TryGetValue(key, out var prices))
            {
                // With no price row for the requested unit, the price stays zero.
                var price = prices.FirstOrDefault(x => x.UnitCode == entity.UnitCode);
                // Reads the column named Price plus the list type, e.g. type 3 reads Price3; if
                // no such property exists, the price stays zero.
                entity.Price = price?.GetType().GetProperty($"Price{request.PriceListTypeCode}")?.GetValue(price, null).ToDecimal() ?? 0;
                // Fee starts equal to Price and is changed below only when tax is included in the
                // price.
                entity.Fee = entity.Price;
            }
            if (entity.TaxInPrice)
                entity.Fee = Math.Ceiling(entity.Price * 100 / (100 + entity.Tax + entity.Toll));
            if (entity.Discount > 0)
                entity.CalDiscount = Math.Round(entity.DiscountIsPercent ? entity.Discount * entity.Fee / 100 : entity.Discount, Convert.ToInt32(baseDecimalCount));

            result.Add(entity);
        }

        return new BaseCommandResponse<IEnumerable<ProductPriceDto>>() { Data = result };
    }

    private async Task<Dictionary<string, List<DiscountedProductDto>>> GenerateDiscountDictionary(DateTime date, short priceListTypeCode)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var result = await unitOfWork.DiscountRepository.GetProductsAsync(date, priceListTypeCode);
        var dictionary = new Dictionary<string, List<DiscountedProductDto>>();
        foreach (var listDto in result)
        {
            //کلید ترکیبی کد کالا و کد ویژگی
            string key = listDto.ProductCode.ToString() + (listDto.ProductPropertyCode.HasValue ? "|" + listDto.ProductPropertyCode.ToString() : "");
            if (dictionary.ContainsKey(key))
                dictionary[key].Add(listDto);
            else
                dictionary.Add(key, [listDto]);
        }
        return dictionary;
    }

    private async Task<Dictionary<long, ValueAddedTaxProductDto>> GenerateValueAddedTaxDictionary(DateTime date, int documentTypeCode)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var result = await unitOfWork.ValueAddedTaxRepository.GetProductsAsync(date, documentTypeCode);
        var dictionary = new Dictionary<long, ValueAddedTaxProductDto>();
        // Dictionary.Add throws ArgumentException if the repository returns two rows for the same
        // product code.
        foreach (var listDto in result)
            dictionary.Add(listDto.ProductCode, listDto);

        return dictionary;
    }

    //Key=ProductCode|PropertyCode, Value= قیمت در تمامی واحدها کالاها 
    private async Task<Dictionary<string, List<PriceListDto>>> GeneratePriceDictionary()
    {
        // Reads every price list row with no date or list-type filter. Rows under one key keep the
        // repository's order, so the first row for a unit is the one used.
        var repository = _unitOfWorkContext.GetUnitOfWork().PriceListRepository;
        var result = (await repository.GetAllAsync()).Result;
        var dictionary = new Dictionary<string, List<PriceListDto>>();

        foreach (var listDto in result)
        {
            //کلید ترکیبی کد کالا و کد ویژگی
            string key = listDto.ProductCode.ToString() + (listDto.PropertyCode.HasValue ? "|" + listDto.PropertyCode.ToString() : "");
            if (dictionary.ContainsKey(key))
                dictionary[key].Add(listDto);
            else
                dictionary.Add(key, new List<PriceListDto>(1) { listDto });
        }
        return dictionary;
    }
}
