namespace RENNOTIA.Valtelix.UI.Models.Restaurant.OrderingHistory
{
    /// <summary>
    /// فاکتور
    /// </summary>
    public class Factor
    {
        /// <summary>
        /// مشخصات مشتری
        /// </summary>
        public CustomerInfo Customer { get; set; } = new CustomerInfo();

        /// <summary>
        /// سفارش
        /// </summary>
        public List<Order> Orders { get; set; } = new List<Order>();

    }





    /// <summary>
    /// مشخصات مشتری
    /// </summary>
    public class CustomerInfo
    {
        /// <summary>
        /// عنوان آشنا
        /// </summary>
        public string? CorrespondentTitle { get; set; }

        /// <summary>
        /// کد آشنا
        /// </summary>
        public string? CorrespondentCode { get; set; }

        /// <summary>
        /// شماره موبایل
        /// </summary>
        public string? Mobile { get; set; }

        /// <summary>
        /// کد اشتراک
        /// </summary>
        public string? SubscriberCode { get; set; }
    }





    /// <summary>
    /// سفارش
    /// </summary>
    public class Order
    {
        /// <summary>
        /// کد فاکتور
        /// </summary>
        public long FactorCode { get; set; }


        /// <summary>
        /// سریال فاکتور
        /// </summary>
        public long InvoiceSerial { get; set; }


        /// <summary>
        /// سال مالی سند فاکتور
        /// </summary>
        public short InvoiceFiscalYear { get; set; }


        /// <summary>
        /// موبایل
        /// </summary>
        public string? Mobile { get; set; }


        /// <summary>
        /// کد اشتراک
        /// </summary>
        public string? SubscriberCode { get; set; }


        /// <summary>
        /// عنوان کانال ثبت سفارش
        /// </summary>
        public string? OrderingChannelTitle { get; set; }


        /// <summary>
        /// لاگین صادر کننده
        /// </summary>
        public string? IssuerUserName { get; set; }


        /// <summary>
        /// تاریخ ثبت به وقت محلی
        /// </summary>
        public string? RegDateLocal { get; set; }


        /// <summary>
        /// آدرس
        /// </summary>
        public string? Address { get; set; }


        /// <summary>
        /// توضیحات
        /// </summary>
        public string? Description { get; set; }


        /// <summary>
        /// تعداد سفارش
        /// </summary>
        public int OrderCount { get; set; } = 0;


        /// <summary>
        /// خلاصه اقلام
        /// </summary>
        public Summary Summaries { get; set; } = new Summary();



        /// <summary>
        /// جزئیات سفارش
        /// </summary>
        public List<OrderDetail> OrderDetails { get; set; } = new();

    }





    /// <summary>
    /// خلاصه اقلام
    /// </summary>
    public class Summary
    {
        /// <summary>
        /// جمع مبلغ سند
        /// </summary>
        public decimal SumPrice { get; set; } = 0;


        /// <summary>
        /// جمع تخفیف سند
        /// </summary>
        public decimal SumDiscount { get; set; } = 0;


        /// <summary>
        /// جمع مالیات و عوارض سند
        /// </summary>
        public decimal SumValueAdded { get; set; } = 0;


        /// <summary>
        /// جمع خالص سند
        /// </summary>
        public decimal SumNetPrice { get; set; } = 0;


        /// <summary>
        /// هزینه خدمات
        /// </summary>
        public decimal ServiceFee { get; set; } = 0;


        /// <summary>
        /// هزینه تحویل
        /// </summary>
        public decimal DelivaryFee { get; set; } = 0;
    }





    /// <summary>
    /// جزئیات سفارش
    /// </summary>
    public class OrderDetail
    {
        /// <summary>
        /// کد جزئیات
        /// </summary>
        public long Code { get; set; }


        /// <summary>
        /// کد کالا
        /// </summary>
        public long ProductCode { get; set; }


        /// <summary>
        /// کد ویژگی کالا
        /// </summary>
        public long? ProductPropertyCode { get; set; }


        /// <summary>
        /// نام کالا
        /// </summary>
        public string? ProductName { get; set; }


        /// <summary>
        /// ماهیت کالا
        /// </summary>
        public byte? ProductNature { get; set; }


        /// <summary>
        /// مقدار
        /// </summary>
        public decimal Qty { get; set; } = 0;


        /// <summary>
        /// مبلغ سطر
        /// </summary>
        public decimal SumPrice { get; set; } = 0;


        /// <summary>
        /// تخفیف سطر
        /// </summary>
        public decimal Discount { get; set; } = 0;


        /// <summary>
        /// مالیات و عوارض سطر
        /// </summary>
        public decimal ValueAdded { get; set; } = 0;


        /// <summary>
        /// مبلغ خالص
        /// </summary>
        public decimal NetPrice { get; set; } = 0;


        /// <summary>
        /// توضیحات
        /// </summary>
        public string? Description { get; set; }


        /// <summary>
        /// اقلام جانبی
        /// </summary>
        public List<Modifier> Modifiers { get; set; } = new();
    }





    /// <summary>
    /// سفارش اقلام جانبی
    /// </summary>
    public class Modifier
    {
        /// <summary>
        /// نام آیتم جانبی
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// قیمت آیتم جانبی
        /// </summary>
        public string? Price { get; set; }
    }
}
