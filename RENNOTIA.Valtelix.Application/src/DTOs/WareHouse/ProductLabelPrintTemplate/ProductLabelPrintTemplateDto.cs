/*
 * Returns a label print template: page margins, label size, label margins, paper width and type,
 * all optional, with names beside the standard and paper type codes.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductLabelPrintTemplate;

public class ProductLabelPrintTemplateDto
{
    public int Code { get; set; }
    public string Name { get; set; }
    public int? MarginTop { get; set; }
    public int? MarginBottom { get; set; }
    public int? MarginRight { get; set; }
    public int? MarginLeft { get; set; }
    public int? LabelWidth { get; set; }
    public int? LabelHeight { get; set; }
    public int? StandardCode { get; set; }
    public string StandardName { get; set; }
    public int? PaperTypeCode { get; set; }
    public string PaperTypeName { get; set; }
    /// <summary>
    /// PaperWidth is decimal while every other size here is int.
    /// </summary>
    public decimal? PaperWidth { get; set; }
    public int? LabelMarginTop { get; set; }
    public int? LabelMarginRight { get; set; }
    public short? Type { get; set; }
}
