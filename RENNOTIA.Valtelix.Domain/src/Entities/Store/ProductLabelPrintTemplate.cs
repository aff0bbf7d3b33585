using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Store;

/// <summary>
/// A product label print template, stored in BarcodeTemplateTbl. Margins and sizes are whole
/// numbers; only the paper width may have a fraction.
/// </summary>
[Table("BarcodeTemplateTbl")]
public class ProductLabelPrintTemplate
{
    public int Code { get; set; }
    public string Name { get; set; } = null!;
    public decimal? PaperWidth { get; set; }
    public int? MarginTop { get; set; }
    public int? MarginLeft { get; set; }
    public int? MarginBottom { get; set; }
    public int? MarginRight { get; set; }
    public int? LabelWidth { get; set; }
    public int? LabelHeight { get; set; }
    public int? StandardCode { get; set; }
    public int? PaperTypeCode { get; set; }
    public int? LabelMarginTop { get; set; }
    public int? LabelMarginRight { get; set; }
    public short? Type { get; set; }

    public ProductLabelPrintTemplate()
    {
    }

    /// <summary>
    /// A null code is stored as 0; the insert always assigns the next free code.
    /// </summary>
    public ProductLabelPrintTemplate(string name, decimal? paperWidth, int? marginTop, int? marginLeft,
        int? marginBottom, int? marginRight, int? labelWidth, int? labelHeight, int? standardCode,
        int? paperTypeCode, int? labelMarginTop, int? labelMarginRight, short? type, int? code = null)
    {
        Name = name;
        PaperWidth = paperWidth;
        MarginTop = marginTop;
        MarginLeft = marginLeft;
        MarginBottom = marginBottom;
        MarginRight = marginRight;
        LabelWidth = labelWidth;
        LabelHeight = labelHeight;
        StandardCode = standardCode;
        PaperTypeCode = paperTypeCode;
        LabelMarginTop = labelMarginTop;
        LabelMarginRight = labelMarginRight;
        Type = type;
        Code = code ?? 0;
    }
}
