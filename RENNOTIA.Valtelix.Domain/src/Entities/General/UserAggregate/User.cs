using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.General.UserAggregate
{
    /// <summary>
    /// A user of the program, stored in LUsers, with the roles given to it (Gn_RolsUsers). A code
    /// of zero or less is a new user whose code the insert assigns.
    /// </summary>
    [Table("LUsers")]
    public class User
    {
        /// <param name="password">The password as it is to be stored (already encoded by the caller).</param>
        /// <param name="isGheyasInterface">Marks the one user that is the interface user; saving it
        /// clears the mark on every other user.</param>
        public User(string name, string password, long correspondentCode, string mobileNo, string email,
            string summary, bool isAdmin, bool isActive, bool forceChangePass, byte[] picThumb,
            bool isGheyasInterface, int? code = null, long? webUserId = null)
        {
            Name = name;
            Password = password;
            CorrespondentCode = correspondentCode;
            MobileNo = mobileNo;
            Email = email;
            Summary = summary;
            IsAdmin = isAdmin;
            IsActive = isActive;
            ForceChangePass = forceChangePass;
            PicThumb = picThumb;
            IsGheyasInterface = isGheyasInterface;
            Code = code ?? 0;
            WebUserId = webUserId;
            RegDate = DateTime.Now;
            Roles = new List<UserRole>();
        }

        /// <summary>
        /// Stored in UserCode.
        /// </summary>
        public int Code { get; set; }
        /// <summary>
        /// Stored in UserName.
        /// </summary>
        public string Name { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Stored in Reg_DateM.
        /// </summary>
        public DateTime RegDate { get; set; }
        /// <summary>
        /// Stored in Tozihat.
        /// </summary>
        public string Summary { get; set; }
        /// <summary>
        /// Stored in IsAdminUser.
        /// </summary>
        public bool IsAdmin { get; set; }
        /// <summary>
        /// Stored in IsActiveUser.
        /// </summary>
        public bool IsActive { get; set; }
        /// <summary>
        /// Stored in UserTelNo.
        /// </summary>
        public string Tel { get; set; }
        /// <summary>
        /// Stored in CodeTarafH.
        /// </summary>
        public long CorrespondentCode { get; set; }
        /// <summary>
        /// Stored in UserEmail.
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// Stored in UserMobile.
        /// </summary>
        public string MobileNo { get; set; }
        /// <summary>
        /// Stored in FourceChangePass.
        /// </summary>
        public bool ForceChangePass { get; set; }
        /// <summary>
        /// Stored in IsRabetGheyas.
        /// </summary>
        public bool IsGheyasInterface { get; set; }
        /// <summary>
        /// An empty picture stores NULL.
        /// </summary>
        public byte[] PicThumb { get; set; }
        public long? WebUserId { get; set; }
        public List<UserRole> Roles { get; set; }

        public void AddRole(long roleCode)
        {
            Roles.Add(new UserRole(roleCode));
        }
    }
}
