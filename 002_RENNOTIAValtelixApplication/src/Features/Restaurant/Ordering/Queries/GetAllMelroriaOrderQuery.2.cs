using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

/// <summary>
/// Filters for listing all orders. Date is passed apart from the From and To range, and each field
/// may be null to leave that filter unset.
/// </summary>
public class GetAllMelroriaOrderQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<AllOrderDto>>>
{
    public DateTime?                          Date               { get; set; }
    public DateTime?                          FromDate           { get; set; }
    public string?                            FromHour           { get; set; }
    public DateTime?                          ToDate             { get; set; }
    public string?                            ToHour             { get; set; }
    public bool?                              IsCanceled         { get; set; }
    public long?                              CorrespondentCode  { get; set; }
    public long?                              CreatorUserCode    { get; set; }
    public int?                               AccState           { get; set; }
}
