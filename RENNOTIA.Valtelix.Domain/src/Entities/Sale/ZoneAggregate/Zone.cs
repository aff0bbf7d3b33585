using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale.ZoneAggregate
{
	/// <summary>
	/// A delivery zone with its shipping cost, the courier's share of it and the polygon that
	/// outlines it. A Code of zero or less lets the repository take the next code on insert.
	/// </summary>
	[Table("Zone")]
	public class Zone
	{
		private readonly List<ZonePoint> _points = new();

		public Zone(string name, decimal shippingCost, decimal courierShare, bool courierShareIsPercent,
			string summary, long? parentCode, bool isActive, long code = 0)
		{
			Code = code;
			Name = name;
			ShippingCost = shippingCost;
			CourierShare = courierShare;
			CourierShareIsPercent = courierShareIsPercent;
			Summary = summary;
			ParentCode = parentCode;
			IsActive = isActive;
		}

		public long Code { get; set; }
		public string Name { get; private set; }
		public decimal ShippingCost { get; private set; }
		public decimal CourierShare { get; private set; }
		/// <summary>
		/// When true, CourierShare is a percentage of ShippingCost; otherwise it is an amount.
		/// </summary>
		public bool CourierShareIsPercent { get; private set; }
		public string Summary { get; private set; }
		public long? ParentCode { get; private set; }
		public bool IsActive { get; private set; }

		/// <summary>
		/// Polygon vertices in the order they were added.
		/// </summary>
		public IReadOnlyCollection<ZonePoint> Points => _points;

		public ZonePoint AddPoint(float lat, float lng)
		{
			var point = new ZonePoint(lat, lng);
			_points.Add(point);
			return point;
		}
	}
}
