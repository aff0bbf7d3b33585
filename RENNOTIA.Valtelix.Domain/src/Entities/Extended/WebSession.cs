using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Extended
{
	/// <summary>
	/// One signed-in web session with the login token it carries. The repository stamps the first
	/// and last request times and marks it active on insert.
	/// </summary>
	[Table("WebSession")]
	public class WebSession
	{
		public WebSession(string sessionId, string token, int userCode, string userName, string dbName,
			string companyName, bool isAdminUsr, string clinetIp, string deviceName, string lsSerial)
		{
			SessionId = sessionId;
			Token = token;
			UserCode = userCode;
			UserName = userName;
			DbName = dbName;
			CompanyName = companyName;
			IsAdminUsr = isAdminUsr;
			ClinetIp = clinetIp;
			DeviceName = deviceName;
			LsSerial = lsSerial;
		}

		public string SessionId { get; private set; }
		public string Token { get; private set; }
		public int UserCode { get; private set; }
		public string UserName { get; private set; }
		public string DbName { get; private set; }
		public string CompanyName { get; private set; }
		public bool IsAdminUsr { get; private set; }
		/// <summary>
		/// The client's address; the name is spelled as the column is.
		/// </summary>
		public string ClinetIp { get; private set; }
		public string DeviceName { get; private set; }
		/// <summary>
		/// The lock serial the session signed in under.
		/// </summary>
		public string LsSerial { get; private set; }
		/// <summary>
		/// True for a session opened with an access key rather than a user's sign-in; such sessions
		/// do not expire with age.
		/// </summary>
		public bool LoginByToken { get; set; }
	}
}
