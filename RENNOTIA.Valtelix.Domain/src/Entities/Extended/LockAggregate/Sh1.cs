/*
 * Aggregate for the Sh1 table. The constructor sets Id and sixteen strings once, all with private
 * setters. Child rows are added only through AddItem, which builds an Sh2 from seven strings,
 * appends it to a private list and returns it.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Extended.LockAggregate
{
	/// <summary>
	/// The lock header row (ValtelixPlusExtDbApp..Sh1) with its item rows. The fields hold the
	/// values as they are stored, encoded; Z is the check value over them.
	/// </summary>
	[Table("Sh1")]
	public class Sh1
	{
		/// <summary>
		/// Created inline, so Items is empty rather than null for an instance built by the
		/// constructor.
		/// </summary>
		private readonly List<Sh2> _items = new();

		public Sh1(string id, string a, string b, string c, string d, string e, string f, string g, string h,
			string i, string j, string k, string l, string m, string n, string o, string z)
		{
			Id = id;
			A = a;
			B = b;
			C = c;
			D = d;
			E = e;
			F = f;
			G = g;
			H = h;
			I = i;
			J = j;
			K = k;
			L = l;
			M = m;
			N = n;
			O = o;
			Z = z;
		}

		public string Id { get; private set; }
		public string A { get; private set; }
		public string B { get; private set; }
		public string C { get; private set; }
		public string D { get; private set; }
		public string E { get; private set; }
		public string F { get; private set; }
		public string G { get; private set; }
		public string H { get; private set; }
		public string I { get; private set; }
		public string J { get; private set; }
		public string K { get; private set; }
		public string L { get; private set; }
		public string M { get; private set; }
		public string N { get; private set; }
		public string O { get; private set; }
		public string Z { get; private set; }

		/// <summary>
		/// Exposes the list itself, so later AddItem calls show through.
		/// </summary>
		public IReadOnlyCollection<Sh2> Items => _items;

		/// <summary>
		/// Items keep insertion order, and no duplicate check is made before the add.
		/// </summary>
		public Sh2 AddItem(string a, string b, string c, string d, string e, string f, string z)
		{
			var item = new Sh2(a, b, c, d, e, f, z);
			_items.Add(item);
			return item;
		}
	}
}
