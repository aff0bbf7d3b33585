using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale.ZoneAggregate
{
	/// <summary>
	/// One vertex of a zone outline; the zone code is given by the repository on insert.
	/// </summary>
	[Table("ZonePoint")]
	public class ZonePoint
	{
		public ZonePoint(float lat, float lng)
		{
			Lat = lat;
			Lng = lng;
		}

		public float Lat { get; private set; }
		public float Lng { get; private set; }
	}
}
