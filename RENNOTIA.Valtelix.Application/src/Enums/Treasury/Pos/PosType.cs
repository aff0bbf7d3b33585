namespace RENNOTIA.Valtelix.Application.Enums.Treasury.Pos
{
    /// <summary>
    /// Numbering skips 2. Each value selects a terminal connection, so existing numbers must not be
    /// reassigned.
    /// </summary>
    public enum PosType
    {
        Mellat = 1,
        MellatTcp = 3,      //  درگاه جدید بانک ملت
        IranKishTcp = 4,    //  درگاه جدید بانک ایران کیش
        SamanTcp = 5,       //  درگاه جدید بانک سامان
        TopTcp = 6,         //  درگاه جدید بانک تجارت
        PardakhtNovin = 7,  //  درگاه جدید بانک پاسارگاد
        Link = 8,           //  درگاه جدید بانک لینک
        Sepehr = 9,         //  درگاه جدید بانک سپهر
        Sadad = 10,          //  درگاه پرداخت بانک ملی
        Ap = 11,          //  درگاه پرداخت بانک آینده
        SadadIranKish = 12,   //  دستگاه سداد روی شبکه ایران کیش
        MellatIranKish = 13,  //  دستگاه ملت روی شبکه ایران کیش
        SaderatIranKish = 14, //  دستگاه صادرات روی شبکه ایران کیش
    }
}
