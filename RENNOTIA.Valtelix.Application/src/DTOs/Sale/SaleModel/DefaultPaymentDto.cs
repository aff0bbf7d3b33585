/*
 * Describes a default payment choice as a DefaultPaymentType plus a code and a display name, both
 * strings.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

namespace RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;

public class DefaultPaymentDto
{
    public DefaultPaymentType Type { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
}
