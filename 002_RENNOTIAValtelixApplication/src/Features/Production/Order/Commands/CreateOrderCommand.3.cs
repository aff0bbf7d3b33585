using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
/// <summary>
/// Input for creating a production card by hand, without a source document. A request record is
/// created alongside it.
/// </summary>
public class CreateOrderCommand : IRequest<BaseCommandResponse<long>>
{
    public long? Number { get; set; }
    /// <summary>
    /// Passed on as the request's tracking code. On the card it sits in the position that
    /// CreateOrderByStore fills with the translated card title.
    /// </summary>
    public string TrackingCode { get; set; }
    /// <summary>
    /// Also used as the request's required date.
    /// </summary>
    public DateTime? TrackingDate { get; set; }
    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public decimal Qty { get; set; }
    public long UnitCode { get; set; }
    public long StoreCode { get; set; }
    public long CorrespondentCode { get; set; }
    public string? Name { get; set; }
    public string? Summary { get; set; }
    /// <summary>
    /// Used only for the request record. The card's own registration date is the server's current
    /// time.
    /// </summary>
    public DateTime RegDate { get; set; }
}
