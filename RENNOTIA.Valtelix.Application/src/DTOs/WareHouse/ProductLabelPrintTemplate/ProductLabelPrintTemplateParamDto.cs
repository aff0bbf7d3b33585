/*
 * Input for a label print template with the same settings as ProductLabelPrintTemplateDto, minus
 * its Code and the StandardName and PaperTypeName fields.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductLabelPrintTemplate;

public class ProductLabelPrintTemplateParamDto
{
    public string Name { get; set; }
    public int? MarginTop { get; set; }
    public int? MarginBottom { get; set; }
    public int? MarginRight { get; set; }
    public int? MarginLeft { get; set; }
    public int? LabelWidth { get; set; }
    public int? LabelHeight { get; set; }
    public int? StandardCode { get; set; }
    public int? PaperTypeCode { get; set; }
    public decimal? PaperWidth { get; set; }
    public int? LabelMarginTop { get; set; }
    public int? LabelMarginRight { get; set; }
    public short? Type { get; set; }
}
