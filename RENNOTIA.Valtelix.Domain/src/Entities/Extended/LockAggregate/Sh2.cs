using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Extended.LockAggregate
{
	/// <summary>
	/// One item row of a lock (ValtelixPlusExtDbApp..Sh2), stored encoded; Z is the check value
	/// over A to F. Id is taken as the next number on insert.
	/// </summary>
	[Table("Sh2")]
	public class Sh2
	{
		public Sh2(string a, string b, string c, string d, string e, string f, string z)
		{
			A = a;
			B = b;
			C = c;
			D = d;
			E = e;
			F = f;
			Z = z;
		}

		public long Id { get; set; }
		public string A { get; private set; }
		public string B { get; private set; }
		public string C { get; private set; }
		public string D { get; private set; }
		public string E { get; private set; }
		public string F { get; private set; }
		public string Z { get; private set; }
	}
}
