using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant.CourierAggregate;

/// <summary>
/// A delivery courier, stored in Res_Courier and tied to a correspondent. Share is the courier's
/// part of a delivery, a percent when ShareIsPercent is set, else an amount. The correspondent is
/// set once, when the courier is created.
/// </summary>
[Table("Res_Courier")]
public class Courier
{
    public short Code { get; set; }
    public long CorrespondentCode { get; set; }
    public byte? VehicleType { get; set; }
    public string? PlateNumber { get; set; }
    public bool IsActive { get; set; }
    public string? Summary { get; set; }
    public decimal? MaxUnsettledAmount { get; set; }
    public decimal Share { get; set; }
    public bool ShareIsPercent { get; set; }

    public Courier()
    {
    }

    /// <summary>
    /// A new courier; the insert assigns its code.
    /// </summary>
    public Courier(long correspondentCode, byte? vehicleType, string? plateNumber, string? summary, bool isActive,
        decimal? maxUnsettledAmount, decimal share, bool shareIsPercent)
        : this(vehicleType, plateNumber, summary, isActive, maxUnsettledAmount, share, shareIsPercent, 0)
    {
        CorrespondentCode = correspondentCode;
    }

    /// <summary>
    /// A stored courier, for an update; its correspondent is left as stored.
    /// </summary>
    public Courier(byte? vehicleType, string? plateNumber, string? summary, bool isActive,
        decimal? maxUnsettledAmount, decimal share, bool shareIsPercent, short code)
    {
        VehicleType = vehicleType;
        PlateNumber = plateNumber;
        Summary = summary;
        IsActive = isActive;
        MaxUnsettledAmount = maxUnsettledAmount;
        Share = share;
        ShareIsPercent = shareIsPercent;
        Code = code;
    }
}
