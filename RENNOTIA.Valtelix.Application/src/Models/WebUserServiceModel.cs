/*
 * Holds two plain data carriers: a web user's full service record and a smaller set of contact
 * parameters, with no logic in either.
 */
namespace RENNOTIA.Valtelix.Application.Models
{
    public class WebUserServiceModel
    {
        public long UserCode { get; set; }
        public string? UserName { get; set; }
        public string? FullName { get; set; }
        public string? MobileNo { get; set; }
        public string? Email { get; set; }
        public bool IsAdminUser { get; set; }     
        public string? Reg_Date { get; set; }
        /// <summary>
        /// State is a byte, so it holds 0 to 255; nothing here gives those values a meaning.
        /// </summary>
        public byte State { get; set; }
        public string? Tozihat { get; set; }
        public string? FName { get; set; }
        public string? PassNo { get; set; }
        public string? PassWord { get; set; }
        public string? TmpId { get; set; }
    }

    /// <summary>
    /// Carries only name, phone, address, mobile and email, all nullable.
    /// </summary>
    public class WebUserServiceParamModel
    {
        public string? Name { get; set; }
        public string? Phone { get; set; }
        public string? Address { get; set; }
        public string? MobileNo { get; set; }
        public string? Email { get; set; }
    }
}
