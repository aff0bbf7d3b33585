/*
 * Holds one restaurant order in memory: header fields on Order, totals and extra charges on
 * Summary, lines on OrderDetail with their modifiers and units, and table data on TableStatus.
 * Every list and nested object starts empty or newly created, so a new Order can be read without
 * null checks. No method here computes totals; the one thing derived here is
 * OrderDetail.ProductKey, which lets identical lines be merged.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Models.Enums;

namespace RENNOTIA.Valtelix.Application.Models
{
    public class Order
    {
        public long Number { get; set; }
        public bool RemoveServiceCost { get; set; }
        public short? HallCode { get; set; }
        public short? FiscalYear { get; set; }
        public short TableCode { get; set; }
        public short GuestCount { get; set; } // default = 0
        public short PagerNo { get; set; } = 0;
        public long CustomerCode { get; set; }
        public string CustomerName { get; set; }
        public long ReserveCode { get; set; }
        public short? SaleSystemCode { get; set; }
        /// <summary>
        /// -1 is the default, kept apart from a real zone code.
        /// </summary>
        public long ZoneCode { get; set; }=-1;
        public long FactorCode { get; set; }
        public long InvoiceSerial { get; set; }
        public short InvoiceFiscalYear { get; set; }
        public string Mobile { get; set; }
        public string SubscriberCode { get; set; }
        public int OrderCount { get; set; }
        public string OrderingChannelTitle { get; set; }
        public string IssuerUserName { get; set; }
        public string RegDateLocal { get; set; }
        public string Address { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Nullable, so an order with no sale type chosen can be told apart from one with a type
        /// set.
        /// </summary>
        public SaleTypes? SaleType {get;set;}
        public bool Editable { get; set; }
        public short MenuCode { get; set; }
        public bool Resort { get; set; }
        public bool IsChangeModifier { get; set; } = false;
        public bool BasketMode { get; set; }
        public string ZoneName { get; set; }
        public decimal ShippingCost { get; set; }

       
        /// <summary>
        /// A new order is marked with SenderModule.melroria until the sender is set.
        /// </summary>
        public SenderModule SenderModuleData { get; set; }= SenderModule.melroria;
        public short? TakeawayType { get; set; }


        public bool OnlyShowOrderList { get; set; } = false;
        public int BasketInnerHeightSize { get; set; } 

        /// <summary>
        /// Basket height is 125 by default, while the inner height stays 0.
        /// </summary>
        public int BasketHeightSize { get; set; } = 125;
        public byte StorePrintCount { get; set; }
        public byte CashDeskPrintCount { get; set; }

        /// <summary>
        /// This value is separate from Summaries.RoundAmount, and nothing here copies one into the
        /// other.
        /// </summary>
        public decimal RoundAmounr { get;set; }



        /// <summary>
        /// These objects and lists are created with the order, but a setter can still replace them
        /// with null.
        /// </summary>
        public Summary Summaries { get; set; } = new Summary();

        public List<OrderDetail> OrderDetails { get; set; } = [];
        public Basket BasketData { get; set; } = new Basket();

        public List<ActiveButton> ActionButtons { get; set; } = [];

        public TableStatus TableInfo { get; set; } = new TableStatus();

    }
    public class Summary
    {
        public decimal SumPrice { get; set; }
        public decimal SumDiscount { get; set; }
        public decimal SumValueAdded { get; set; }
        public decimal SumNetPrice { get; set; }
        public decimal ServiceFee { get; set; }// خدمات
        public decimal DeliveryFee { get; set; }// عوارض ارسال
        public decimal Tip { get; set; }// انعام

        public decimal RoundAmount { get; set; }

        /// <summary>
        /// Starts empty. Entries are added only by code that sets the service, delivery or tip
        /// charges.
        /// </summary>
        public List<ChargeInvoice> ChargeInvoices { get; set; } = [];

    }
    public class OrderDetail
    {
        public long RowNo { get; set; }
        public long Code { get; set; }
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public string ProductName { get; set; }
        public long? StoreCode { get; set; }
        public string StoreName { get; set; }
        public byte? ProductNature { get; set; }
        public decimal Qty { get; set; }
        public decimal Tax { get; set; }
        public decimal Toll { get; set; }// default 0
        public decimal SumPrice { get; set; }
        public decimal TotalDiscountInLine { get; set; }
        public decimal TotalTaxInLine { get; set; }
        public decimal TotalTollInLine { get; set; }
        /// <summary>
        /// Computed from the line totals and never stored; Tax and Toll are not part of it.
        /// </summary>
        public decimal TotalValueAdd { get { return TotalTaxInLine + TotalTollInLine; } }
        public decimal Discount { get; set; }
        public decimal ValueAdded { get; set; }
        /// <summary>
        /// Discount, ValueAdded, NetPrice and Price are plain stored values, and nothing in this
        /// class keeps them in step with the line totals above.
        /// </summary>
        public decimal NetPrice { get; set; }
        public decimal Price { get; set; }
        public string Description { get; set; }
        public string Summary { get; set; }
        public bool Islast { get; set; }
        public bool HasAutoOpenModifier { get; set; }
        /// <summary>
        /// A new line counts as primary unless it is set otherwise.
        /// </summary>
        public bool IsPrimary { get; set; } = true;

        /// <summary>
        /// Key for merging identical lines: product, sorted modifier codes and description. For
        /// example product 5 with modifiers 3 and 1 and no description gives "5_1,3_". Modifiers
        /// must not be null, or building the key throws.
        /// </summary>
        public string ProductKey => $"{ProductCode}_{GetNormalize(Modifiers.Select(x => x.Code).ToList())}_{Description ?? ""}";
        /// <summary>
        /// For null or empty input it returns "", so a line with no modifiers still gets a key. For
        /// example, product 5 with the description "no onion" gives "5__no onion".
        /// </summary>
        private string GetNormalize(List<short> data)
        {
            if (data == null || data.Count == 0)
                return "";

            // Sorting makes the key the same whatever order the modifiers were picked in.
            return string.Join(',', data.Order());
        }


        /// <summary>
        /// Starts empty, so ProductKey works on a newly created line.
        /// </summary>
        public List<Modifier> Modifiers { get; set; } = [];
        /// <summary>
        /// A new line is tagged as coming from the basket page unless the caller sets another
        /// source.
        /// </summary>
        public BasketActionSource BasketSource { get; set; } = BasketActionSource.BasketPage;

        public List<ProductUnitDto> Units { get; set; } = [];


    }

    public class ChargeInvoice
    {
        public string ProductName { get; set; }             //نام
        public string NameInFactor { get; set; }            //نام فاکتور
        public decimal Price { get; set; }                  // قیمت
        public decimal Tax { get; set; }// مالیات
        public decimal Toll { get; set; }// عوارض
        public long ProductCode { get; set; }
    }

    public class Modifier
    {
        /// <summary>
        /// A short, so that ProductKey can pass the modifier codes to GetNormalize as a
        /// List&lt;short&gt;.
        /// </summary>
        public short Code { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
    }

    public class TableStatus
    {
        public bool AutoFillTableStatus { get; set; }
        public long SelectedSerialNo { get; set; }
        public string TableName { get; set; }
        /// <summary>
        /// A string here, while Order.TableCode is a short.
        /// </summary>
        public string TableCode { get; set; }
        public string ElapsedTime { get; set; }
        /// <summary>
        /// Both lists start empty, and nothing here keeps FactorCodes in step with FactorDetails.
        /// </summary>
        public List<long> FactorCodes { get; set; } = [];
        public List<DTOs.Restaurant.Ordering.HallOrderingDto> FactorDetails { get; set; } = [];
    }
}
