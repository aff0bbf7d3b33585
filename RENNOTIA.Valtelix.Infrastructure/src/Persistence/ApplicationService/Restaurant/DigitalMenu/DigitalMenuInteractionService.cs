/*
 * Builds the page models for a digital menu reached by a short link: the launch page, the order
 * page, product details, search results and the cart. Each public loader first resolves the short
 * link through GetDataBaseName, then queries the link again with the resolved database name. It
 * reads the menu code and mode from the first link record and passes them to the category, product
 * and modifier queries sent through the mediator. Every loader except the cart also checks the
 * lock details for the link's lock serial and throws when no detail has technical code 753 or 754.
 * The cart loader reads the session cart from the cart service, prices each row with the price
 * calculator, asks for invoice charges, rounds the payable amount and attaches table info from
 * GetTableInfo.
 */
using RENNOTIA.Valtelix.Application.Contracts.ICalculators;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Restaurant;

using Mapster;

using MediatR;
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.Restaurant.DigitalMenu;

/// <summary>
/// سرویس تعامل بین منوی دیجیتال و سایر سرویس ها
/// </summary>
public class DigitalMenuInteractionService : IDigitalMenuInteractionService
{
    /// <summary>
    /// Every read in this class is a query sent through the mediator; no repository is used
    /// directly.
    /// </summary>
    private readonly IMediator mediator;
    /// <summary>
    /// Holds the visitor's current cart. Only LoadCartPageModel uses it: it renumbers the rows,
    /// then reads the cart again.
    /// </summary>
    private readonly ICartService cartService;

    /// <summary>
    /// Computes unit prices, per-line tax and toll, and the final rounding of the cart's payable
    /// amount.
    /// </summary>
    private readonly IPriceCalculatorService calculatorService;

    public DigitalMenuInteractionService(IMediator mediator, ICartService cartService, IPriceCalculatorService calculatorService)
    {
        this.mediator = mediator;
        this.cartService = cartService;
        this.calculatorService = calculatorService;
    }
    /// <summary>
    /// جدول آدرس منو دیجیتال
    /// </summary>
    public async Task<RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall.HallTableNameDto> GetTableInfo(string shortUrl, CancellationToken ct)
    {
        // 1- get detail of link
        var dbInfo = await GetDataBaseName(shortUrl);
        // 1- get detail of link
        var menuLink = await mediator.Send(new GetDigitalMenuLinkQuery
        {
            ShortUrl = shortUrl,
            DatabaseName = dbInfo?.DatabaseName
        }, ct);
        // 2- get hall and table code
        var tableCode = menuLink.Data.FirstOrDefault(s => s.ShortUrl == shortUrl).TableCode ?? 0;
        // The hall code is read from the same matching link record as the table code. A missing
        // code becomes 0.
        var hallCode = menuLink.Data.FirstOrDefault(s => s.ShortUrl == shortUrl).HallCode ?? 0;
        // 3- get hall and table name
        if (tableCode == 0)
        {
            // Without a table code the hall lookup is skipped and an empty DTO is returned, even
            // if a hall code exists.
            return new RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall.HallTableNameDto();
        }
        // Sends the resolved database name together with both codes, so the names come from the
        // link's own database.
        var hallTableName = await mediator.Send(new GetHallTableNameQuery
        {
            DatabaseName = dbInfo?.DatabaseName,
            TableCode = tableCode,
            HallCode = hallCode
        }, ct);
        // Returns the query's Data as it is, with no check on success.
        return hallTableName.Data;



    }
    /// <summary>
    /// بارگزاری اطلاعات مدل صفحه لودینگ
    /// </summary>
    /// <param name="code">code است shortUrl که همون</param>
    /// <param name="ct"></param>
    public async Task<BaseCommandResponse<DigitalMenuLaunchDto>> LoadLaunchPageModel(string code, CancellationToken ct)
            {
       
                // Resolves the short code to its link record, which supplies the database name and
                // the lock serial used below. When the lookup fails this is null and a null
                // database name is sent.
                var dbInfo = await GetDataBaseName(code);

                var digitalMenuData = await mediator.Send(new GetDigitalMenuLinkQuery
                {
                    ShortUrl = code,
                    DatabaseName = dbInfo?.DatabaseName
                }, ct);

                //Lockبررسی
                var lock_resualt = await mediator.Send<BaseCommandResponse<IEnumerable<LockDetailDto>>>(new GetLockDetailsQuery
                {
                    LockSerial = dbInfo.LockSerial
                });
                // The check is skipped when the lock response itself is null. Otherwise it throws
                // unless some detail carries technical code 753 or 754, and that includes an empty
                // detail list.
                if (lock_resualt is not null && (!lock_resualt.Data.Any(x => x.TechnicalCode == 753 || x.TechnicalCode == 754)))
                {
                    // Throws instead of returning a Failure response, so callers must catch this
                    // to show the message.
                    throw new Exception("شما دسترسی به این ویژگی ندارید باید قفل خود را ارتقا دهید");
                }

                var headerModel = new DigitalMenuHeaderDto();
                // The launch page starts with no category selected.
                var categoryModel = new DigitalMenuCategory() { SelectedCategory = null };

                //لود اطلاعات شرکت
                var companyInfo = await mediator.Send(new GetCompanyInfoQuery
                {
                    LoadPicThumb = true,
                    DatabaseName = dbInfo?.DatabaseName
                }, ct);
                headerModel.CompanyName = companyInfo.Data.Name;
                // A thumbnail longer than one byte is encoded to base64 and wrapped by
                // TextExtensions.ToBase64Image. Any null, empty or one-byte thumbnail falls back
                // to the static SVG path.
                headerModel.LogeImageBase64 = companyInfo.Data.PicThumb is not null && companyInfo.Data.PicThumb.Length > 1
                    ? Utils.TextExtensions.ToBase64Image(Convert.ToBase64String(companyInfo.Data.PicThumb))
                    : "~/img/pages/menu/411.svg";

                //لود اطلاعات دسته بندی ها
                var menuCategoryList = await mediator.Send(new GetMenuMenuCategoriesQuery { Code = digitalMenuData.Data.FirstOrDefault().MenuCode.GetValueOrDefault() }, ct);
                // Categories come straight from the menu's category list. ProductCount is not set
                // here, whereas the order page counts products per category.
                categoryModel.Items.AddRange(menuCategoryList.Data.Select(x => new DigitalMenuCategoryItem
                {
                    CategoryCode = x.Code,
                    CategoryName = x.Name,
                    CategoryPicThumbName = x.PicThumbName
                }));
                // A link with no mode gives -1, and that value is passed on to the page unchanged.
                categoryModel.Mode = digitalMenuData.Data.FirstOrDefault().Mode ?? -1;
                //لود اطلاعات منو
                var finalModel = new DigitalMenuLaunchDto
                {
                    Header = headerModel,
                    Category = categoryModel,
                };
                var digitalMenuItem = digitalMenuData.Data.FirstOrDefault();
                if (digitalMenuItem is null)
                {
                    // A link list with no records returns a Failure with a "menu not found"
                    // message.
                    return BaseCommandResponse<DigitalMenuLaunchDto>.Failure("منو یافت نشد", "");
                }
                // The header object is already referenced by finalModel, so filling in the hall
                // and table names below also updates the returned model.
                var hall = await mediator.Send(new GetHallTableNameQuery
                {
                    HallCode = digitalMenuItem?.HallCode,
                    TableCode = digitalMenuItem?.TableCode
                }, ct);
                headerModel.HallName = hall.Data.HallName;
                headerModel.TableName = hall.Data.TableName;
                // The short code is sent back so the following pages can pass it to these loaders
                // again.
                finalModel.SharedDbCode = code;
                return BaseCommandResponse<DigitalMenuLaunchDto>.Success(finalModel, "عملیات با موفقیت انجام شد", "");
            }
    /// <summary>
    /// بارگزاری اطلاعات صفحه منوی اصلی
    /// </summary>
    public async Task<BaseCommandResponse<DigitalMenuOrderDto>> LoadOrderPageModel(string code, short? selectedCategory, CancellationToken ct)
            {
    
                var dbInfo = await GetDataBaseName(code);

                // The caller's selected category is echoed into the model so the page can
                // highlight it.
                var categoryModel = new DigitalMenuCategory() { SelectedCategory = selectedCategory };
                // load other page information

                var digitalMenuData = await mediator.Send(new GetDigitalMenuLinkQuery
                {
                    DatabaseName = dbInfo?.DatabaseName,
                    ShortUrl = code
                }, ct);

                //Lockبررسی
                var lock_resualt = await mediator.Send<BaseCommandResponse<IEnumerable<LockDetailDto>>>(new GetLockDetailsQuery
                {
                    LockSerial = dbInfo.LockSerial
                });
                if (lock_resualt is not null && (!lock_resualt.Data.Any(x => x.TechnicalCode == 753 || x.TechnicalCode == 754)))
                {
                    throw new Exception("شما دسترسی به این ویژگی ندارید باید قفل خود را ارتقا دهید");
                }

                // Loads every product of the menu once. The categories are then built by grouping
                // these products on category code, name and thumbnail, with ProductCount set to
                // the group size, so only categories that have products appear.
                var productData = await mediator.Send(new GetMenuProductsLiteQuery
                {
                    MenuCode = digitalMenuData.Data.FirstOrDefault().MenuCode.GetValueOrDefault()
                }, ct);
                // yield category item
                    categoryModel.Items.AddRange(productData.Data.GroupBy(x => new { x.CategoryCode, x.CategoryName, x.CategoryPicThumbName })
                                    .Select(x =>
                                     new DigitalMenuCategoryItem
                                     {
                                    CategoryCode = x.Key.CategoryCode,
                                    CategoryName = x.Key.CategoryName,
                                    CategoryPicThumbName = x.Key.CategoryPicThumbName,
                                    ProductCount = x.Count()
                                }));
                // Same mode rule as the launch page: no mode on the link gives -1.
                categoryModel.Mode = digitalMenuData.Data.FirstOrDefault().Mode ?? -1;



                // yield product item
                var productModel = productData.Data.Adapt<List<MenuProductPriceLiteDigitalDto>>();
                // Fetches the codes of products whose modifier dialog should open on its own. This
                // line reads MenuCode.Value rather than GetValueOrDefault.
                var productAutoOpenModifier = await mediator.Send(new GetProductsIsAutoOpenModifierQuery() { MenuCode = digitalMenuData.Data.FirstOrDefault().MenuCode.Value });
                // Each product gets the link's mode. A product is flagged only when its code
                // appears in the auto-open list; for example, if the list holds product 12, only
                // product 12 gets AutoOpenModifierModal set to true.
                foreach (var item in productModel)
                {
                    item.Mode = categoryModel.Mode;
                    if (productAutoOpenModifier.Data.Any(s => s.ProductCode == item.Code))
                    {
                        item.AutoOpenModifierModal = true;
                    }
                }
               

                // The order page returns both the grouped categories and the flat product list,
                // plus the short code for the next request.
                return BaseCommandResponse<DigitalMenuOrderDto>.Success(new DigitalMenuOrderDto { Category = categoryModel, CategoryProduct = productModel, SharedDbCode = code }, "عملیات با موفقیت انجام شد", "");
            }
    /// <summary>
    /// بارگزاری اطلاعات صفحه جزییات محصول
    /// </summary>
    public async Task<BaseCommandResponse<MenuProductPriceLiteDigitalDto>> LoadProductPageModel(string code, long? productCode, CancellationToken ct)
            {
                // Starts as an empty DTO, so a product code with no match still returns Success
                // with an empty, Single-styled model.
                var model = new MenuProductPriceLiteDigitalDto();

                var dbInfo = await GetDataBaseName(code);

                var digitalMenuData = await mediator.Send(new GetDigitalMenuLinkQuery
                {
                    DatabaseName = dbInfo?.DatabaseName,
                    ShortUrl = code
                }, ct);

                //Lockبررسی
                var lock_resualt = await mediator.Send<BaseCommandResponse<IEnumerable<LockDetailDto>>>(new GetLockDetailsQuery
                {
                    LockSerial = dbInfo.LockSerial
                });
                if (lock_resualt is not null && (!lock_resualt.Data.Any(x => x.TechnicalCode == 753 || x.TechnicalCode == 754 )))
                {
                    throw new Exception("شما دسترسی به این ویژگی ندارید باید قفل خود را ارتقا دهید");
                }

                // Unlike the launch page, the menu lookup is checked for records before any menu
                // code is read.
                if (!digitalMenuData.Data.Any())
                {
                    return BaseCommandResponse<MenuProductPriceLiteDigitalDto>.Failure("منو یافت نشد", "");
                }


                // Filters by both the menu code and the product code. A null productCode is passed
                // to the query unchanged.
                var productData = (await mediator.Send(new GetMenuProductsLiteQuery
                {
                    MenuCode = digitalMenuData.Data.FirstOrDefault().MenuCode.GetValueOrDefault(),
                    ProductCode = productCode
                }, ct)).Data.ToList();

                if (productData.Any())
                {
                    // Only the first matching product is mapped with Mapster.
                    model = productData.FirstOrDefault().Adapt<MenuProductPriceLiteDigitalDto>();
                }
                // Marks the model for the single-product layout, as opposed to InSearch on the
                // search page.
                model.Style = ProductStyle.Single;
                model.Mode = digitalMenuData.Data.FirstOrDefault().Mode ?? -1;
                return BaseCommandResponse<MenuProductPriceLiteDigitalDto>.Success(model, "عملیات با موفقیت انجام شد", "");
            }
    /// <summary>
    /// بارگزاری اطلاعات صفحه جستجو
    /// </summary>
    public async Task<BaseCommandResponse<List<MenuProductPriceLiteDigitalDto>>> LoadSearchPageModel(string code, string q, CancellationToken ct)
            {
    
                // Starts empty, so a search with no matches returns Success with an empty list.
                List<MenuProductPriceLiteDigitalDto> model = new();

                var dbInfo = await GetDataBaseName(code);

                var digitalMenuData = await mediator.Send(new GetDigitalMenuLinkQuery
                {
                    DatabaseName = dbInfo?.DatabaseName,
                    ShortUrl = code
                }, ct);

                //Lockبررسی
                var lock_resualt = await mediator.Send<BaseCommandResponse<IEnumerable<LockDetailDto>>>(new GetLockDetailsQuery
                {
                    LockSerial = dbInfo.LockSerial
                });
                if (lock_resualt is not null && (!lock_resualt.Data.Any(x => x.TechnicalCode == 753 || x.TechnicalCode == 754 )))
                {
                    throw new Exception("شما دسترسی به این ویژگی ندارید باید قفل خود را ارتقا دهید");
                }

                if (!digitalMenuData.Data.Any())
                {
                    return BaseCommandResponse<List<MenuProductPriceLiteDigitalDto>>.Failure("منو یافت نشد", "");
                }

                // Despite its name, this holds the link's menu code (0 when absent) and is sent
                // below as MenuCode.
                short categoryCode = digitalMenuData.Data.FirstOrDefault().MenuCode ?? 0;

                // A query of "###" or null is treated as no search: it returns an empty successful
                // list without calling the product query.
                if (q == "###" || q == null)
                {
                    q = null;
                    categoryCode = -10;
                    return BaseCommandResponse<List<MenuProductPriceLiteDigitalDto>>.Success(model, "عملیات با موفقیت انجام شد", "");
                }

                // Searches the menu's products for the query text.
                var productData = (await mediator.Send(new GetMenuProductsLiteQuery
                {
                    MenuCode = categoryCode,
                    ProductSearch = q,
                }, ct)).Data.ToList();

                if (productData.Any())
                {
                    model = productData.Adapt<List<MenuProductPriceLiteDigitalDto>>();
                }

                var mode = digitalMenuData.Data.FirstOrDefault().Mode ?? -1;
                // Every result is given the InSearch style and the link's mode, with -1 when no
                // mode is set.
                foreach (var item in model)
                {
                    item.Style = ProductStyle.InSearch;
                    item.Mode = mode;
                }
                return BaseCommandResponse<List<MenuProductPriceLiteDigitalDto>>.Success(model, "عملیات با موفقیت انجام شد", "");

            }
    /// <summary>
    /// دریافت مجموع قیمت اصلاح کننده ها
    /// </summary>
    /// <param name="allModifierList">لیست همه اصلاح کننده های موجود</param>
    /// <param name="modifiersCode">اصلاح کننده های انتخاب شده</param>
    private decimal GetPriceOfModifiers(IEnumerable<RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier.ModifierDto> allModifierList, List<long> modifiersCode)
    {
        // With no selected modifier codes the loop does not run and the sum is 0.
        decimal result = 0;
        foreach (var item in modifiersCode)
        {
            // Flattens the details of all modifier groups and takes the first detail whose code
            // matches the selected code. The flattening is repeated for every code.
            var detail = allModifierList.SelectMany(s => s.Details).ToList().FirstOrDefault(s => s.Code == item);
            // Sums the detail prices. For example, codes [5, 7] priced 2000 and 3000 give 5000. A
            // code listed twice is counted twice.
            result += detail.Price;

        }
        return result;
    }
    /// <summary>
    /// بارگزاری اطلاعات صفحه سبد خرید
    /// </summary>
    public async Task<BaseCommandResponse<DigitalMenuCartDto>> LoadCartPageModel(string code, IModifierService modifierService, CancellationToken ct)
            {
    
                // The rounding base is read from settings first; it is applied to the payable
                // price at the end.
                var roundSetting = await mediator.Send(new GetRoundSettingQuery(), default);
                var currentCart = cartService.GetCart();
                // lleke ast nadashte bashad
                foreach (var row in currentCart.Items)
                {
                    // Renumbers the rows; the cart is read again below so that the loop over rows
                    // uses the updated numbers.
                    cartService.FixRowNumbers(row.rowNo);
                }
                currentCart = cartService.GetCart();
                var dbInfo = await GetDataBaseName(code);

                var digitalMenuData = await mediator.Send(new GetDigitalMenuLinkQuery
                {
                    DatabaseName = dbInfo?.DatabaseName,
                    ShortUrl = code
                }, ct);

                // An empty link list, or a link that exists but has no menu code, means the menu
                // was not found.
                if (!digitalMenuData.Data.Any() || digitalMenuData.Data.First().MenuCode.GetValueOrDefault(-1) == -1)
                {
                    return BaseCommandResponse<DigitalMenuCartDto>.Failure("منو یافت نشد", "");
                }

                // A link with a hall code is priced as a hall sale; otherwise the sale type is
                // none. The sale type is used for the invoice-charge query below.
                var saleType = digitalMenuData.Data.First().HallCode != null ? Application.Models.Enums.SaleTypes.hall : Application.Models.Enums.SaleTypes.none;

                // Looks up only the products in the cart, with images, within the link's menu.
                var productData = await mediator.Send(new GetProductInMenuQuery
                {
                    MenuCode = digitalMenuData.Data.First().MenuCode.GetValueOrDefault(),
                    ProductCodes = currentCart.Items.Select(s => (long?)s.ProductCode).ToList(),
                    LoadImage = true
                }, ct);
                var productPrice = productData.Data.ToList();
                var finalCart = new RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu.Cart();
                foreach (var item in currentCart.Items)
                {
                    // A cart row whose product is not returned for this menu is left out of the
                    // final cart.
                    var product = productPrice.FirstOrDefault(s => s.Code == item.ProductCode);
                    if (product != null)
                    {
                        var modifiers = new List<RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier.ModifierDto>();
                        // Modifiers are fetched only when the row has selections; otherwise the
                        // empty list makes the modifier sum 0.
                        if (item.Modifiers.Count > 0)
                        {
                            modifiers = (await mediator.Send(new GetModifierByProductQuery { ProductCode = product.Code })).Data.ToList();
                        }
                        // The values of the row's modifier dictionary are the selected detail
                        // codes that are priced below.
                        var modifierCodeList = item.Modifiers.Values.ToList();
                        var modifierSumPrice = GetPriceOfModifiers(modifiers, modifierCodeList);
                        // The unit price is the calculated base price (from price, toll, tax and
                        // the tax-in-price flag) plus the sum of the selected modifiers.
                        var uintPrice = calculatorService.CalculatePrice(product.Price, product.Toll, product.Tax, product.TaxInPrice) + modifierSumPrice;
                        var discount = (decimal)0;
                        if (product.Discount > 0)
                        {
                            // A percentage discount applies to the whole line and is floored: a
                            // unit price of 120000, quantity 2 and 10% gives 24000. A fixed
                            // discount is taken once per line, whatever the quantity.
                            discount = product.DiscountIsPercent ?
                                Math.Floor(uintPrice * item.Qty * product.Discount / 100) : product.Discount;
                        }
                        // Tax and Toll are each computed by CalculateLineTax from the line amount,
                        // the discount and the product's rate.
                        finalCart.Items.Add(new RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu.CartItem
                        {
                            ProductCode = product.Code,
                            rowNo = item.rowNo,
                            Name = product.Name,
                            Discount = discount,
                            Price = uintPrice,
                            SumPrice = uintPrice * item.Qty,
                            Qty = item.Qty,
                            Description = item.Description,
                            Modifiers = item.Modifiers,
                            TaxPrice = 0,
                            Tax = calculatorService.CalculateLineTax(uintPrice * item.Qty, discount, product.Tax),
                            Toll = calculatorService.CalculateLineTax(uintPrice * item.Qty, discount, product.Toll),
                            Image = product.PicThumb != null ? Convert.ToBase64String(product.PicThumb) : null,
                            ModifiersDetails = modifiers,
                        });
                        var addedItem = finalCart.Items.Last();
                        // TaxPrice is set after the item is added, as the sum of its tax and its
                        // toll.
                        addedItem.TaxPrice = addedItem.Tax + addedItem.Toll;
                    }
                }

                if (finalCart.Items.Any())
                {
                    // A temporary order is built only to compute invoice charges. A detail's
                    // NetPrice is SumPrice minus Discount plus TaxPrice; for example, 240000 −
                    // 24000 + 21600 = 237600.
                    var order = new Order()
                    {
                        SaleType = saleType,
                        BasketData = new Basket()
                        {
                            Products = finalCart.Items.Select(s => new BasketProduct()
                            {
                                ProductCode = s.ProductCode,
                                Qty = s.Qty,
                                Description = s.Description,
                                SumPrice = s.SumPrice,
                                IsPrimary = true
                            }).ToList()
                        },
                        OrderDetails = finalCart.Items.Select(s => new OrderDetail()
                        {
                            ProductCode = s.ProductCode,
                            Qty = s.Qty,
                            Description = s.Description,
                            SumPrice = s.Price * s.Qty,
                            NetPrice = s.SumPrice - s.Discount + s.TaxPrice,
                            IsPrimary = true
                        }).ToList()
                    };
                    // The query's return value is ignored; the charges are read from the Summaries
                    // of the order object that was passed in.
                    await mediator.Send(new GetCalculateInvoiceChargesQuery { OrderData = order }, ct);
                    finalCart.ExtraPrice = order.Summaries.ChargeInvoices;
                }
                else
                {
                    // An empty cart gets no extra charges.
                    finalCart.ExtraPrice.Clear();
                }
                // Newest rows come first, sorted by rowNo in descending order.
                finalCart.Items = finalCart.Items.OrderByDescending(s => s.rowNo).ToList();
                // Rounds PayablePrice as the cart computes it to the configured base. The rounded
                // amount becomes the payable price and the remainder is stored separately.
                var roundRes = calculatorService.SmartRound(finalCart.PayablePrice, roundSetting.Data.RoundAmountBase);
                finalCart.RoundAmount = roundRes.Remainder;
                finalCart.PayablePrice = roundRes.Rounded;
                finalCart.RoundAmountBase = roundSetting.Data.RoundAmountBase;
                var model = new DigitalMenuCartDto { Cart = finalCart, SharedDbCode = code, CurrentModule = MelroriaModule.DigitalMenu };
                // Table info is loaded through GetTableInfo, which resolves the short link again.
                model.TableInfo = await GetTableInfo(code, ct);

                return BaseCommandResponse<DigitalMenuCartDto>.Success(model, "عملیات با موفقیت انجام شد", "");
            }
    /// <summary>
    /// دریافت اطلاعات کانکشن
    /// </summary>
    private async Task<RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu.DigitalMenuLinkDto> GetDataBaseName(string data)

    {
        // Starts empty so that a failed lookup still returns null from FirstOrDefault below.
        var dbInfo = new System.Collections.Generic.List<RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu.DigitalMenuLinkDto>();
        try
        {
            // Queries the link by short URL alone, without a database name. Any exception is
            // swallowed, so callers receive null.
            var checkQuery = await mediator.Send(new GetDigitalMenuLinkQuery { ShortUrl = data }, default);
            dbInfo = checkQuery.Data;
        }
        catch
        {
        }

        // Returns the first link record, or null when there are none.
        return dbInfo.FirstOrDefault();
    }
    /// <summary>
    /// دریافت نام پایگاه داده میزبان
    /// </summary>
    private async Task<string> GetDataBaseNameFromSharedDB(string shortKey)
    {
        // Returns the database name of the first matching link, or null. Unlike GetDataBaseName,
        // exceptions from the query are not caught here.
        var checkQuery = await mediator.Send(new GetDigitalMenuLinkQuery { ShortUrl = shortKey });
        return checkQuery.Data.FirstOrDefault()?.DatabaseName;
    }
}
