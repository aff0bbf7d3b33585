namespace Utils
{
    /// <summary>
    /// قالب نمایش مقدار ستون جدول؛ Number با data-mask="num" و بقیه (جز None) با data-mask="price"
    /// </summary>
    public enum ColumnMask
    {
        None = 0,
        Number = 1,
        Price = 2,
        Money = 3,
        Decimal = 4,
        Currency = 5,
        Amount = 6,
        Integer = 7,
        Code = 8,
        ModelSubset = 9,
        SeparateThousands = 10
    }

    /// <summary>
    /// نوع مقدار ستون جدول؛ جز String با data-type نوشته می شود
    /// </summary>
    public enum ColumnType
    {
        String = 0,
        Numeric = 1,
        CheckBox = 2
    }

    /// <summary>
    /// چینش متن ستون جدول؛ جز Left با data-align نوشته می شود
    /// </summary>
    public enum TextAlign
    {
        Left = 0,
        Right = 1,
        Center = 2
    }
}
