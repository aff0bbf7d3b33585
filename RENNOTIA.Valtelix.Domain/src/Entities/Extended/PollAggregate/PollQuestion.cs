/*
 * Entity for one poll question. All its values are set once in the constructor and have private
 * setters, so an instance does not change afterwards through this class.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Extended.PollAggregate
{
	/// <summary>
	/// One question of a poll (ValtelixPlusExtDbApp..Nz_PollQuestions) with its six option slots.
	/// </summary>
	[Table("Nz_PollQuestions")]
	public class PollQuestion
	{
		/// <summary>
		/// All six option slots are required arguments. Index and headerCode are bytes, so they
		/// range from 0 to 255.
		/// </summary>
		public PollQuestion(int code, string name, byte index, byte headerCode, string description, string options1,
			string options2, string options3, string options4, string options5, string options6)
		{
			Code = code;
			Name = name;
			Index = index;
			HeaderCode = headerCode;
			Description = description;
			Options1 = options1;
			Options2 = options2;
			Options3 = options3;
			Options4 = options4;
			Options5 = options5;
			Options6 = options6;
		}

		public int Code { get; private set; }
		public string Name { get; private set; }
		/// <summary>
		/// Stored in the Radif column.
		/// </summary>
		public byte Index { get; private set; }
		public byte HeaderCode { get; private set; }
		public string Description { get; private set; }
		/// <summary>
		/// The options are fixed slots rather than a collection, so a seventh option needs a new
		/// property and column.
		/// </summary>
		public string Options1 { get; private set; }
		public string Options2 { get; private set; }
		public string Options3 { get; private set; }
		public string Options4 { get; private set; }
		public string Options5 { get; private set; }
		public string Options6 { get; private set; }
	}
}
