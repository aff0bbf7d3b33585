/*
 * Zone shapes: ZoneParamDto is the input with name, shipping cost, courier share, activity, an
 * optional parent and a sequence of lat/lng points, while ZoneDto extends the flat ZoneHeaderDto,
 * which adds Code, and adds the points.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Zone;

public class ZoneParamDto {
    public string                       Name                   { get; set; }
    public decimal                      ShippingCost           { get; set; }
    /// <summary>
    /// Paired with CourierShareIsPercent, which flags whether this value is a percent.
    /// </summary>
    public decimal                      CourierShare           { get; set; }
    public bool                         CourierShareIsPercent  { get; set; }
    public string                       Summary                { get; set; }
    public bool                         IsActive               { get; set; }
    /// <summary>
    /// Nullable, so null leaves the zone without a parent code.
    /// </summary>
    public long?                        ParentCode             { get; set; }
    public IEnumerable<ZonePointParamDto> Points               { get; set; }
}

public class ZonePointParamDto {
    /// <summary>
    /// Coordinates are single-precision floats with about seven significant digits, so a latitude
    /// like 35.7 keeps about five decimal places.
    /// </summary>
    public float   Lat { get; set; }
    public float   Lng { get; set; }
}

public class ZoneDto : ZoneHeaderDto {
    public IEnumerable<ZonePointDto> Points { get; set; }
}

public class ZonePointDto {
    public float Lat { get; set; }
    public float Lng { get; set; }
}

public class ZoneHeaderDto {
    public long    Code                   { get; set; }
    public string  Name                   { get; set; }
    public decimal ShippingCost           { get; set; }
    public decimal CourierShare           { get; set; }
    public bool    CourierShareIsPercent  { get; set; }
    public string  Summary                { get; set; }
    public long?   ParentCode             { get; set; }
    public bool    IsActive               { get; set; }
}
