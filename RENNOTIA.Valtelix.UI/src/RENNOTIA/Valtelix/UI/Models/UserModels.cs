/*
 * Data shapes for user accounts, roles, access trees, company details, error and change logs, and
 * database change results. Every class is a property container with no methods. Several requests
 * build on a base through inheritance. SaveUserInfoParamModel extends UserInfoParamModel and
 * RegisterLockSerialParamModel extends ValidateLockSerialParamModel. GetErrorFileParamModel and
 * LogParamModel extend FilterParamModel. The list members that have initializers here start empty
 * rather than null, unlike the nullable lists in the other model files.
 */
using RENNOTIA.Valtelix.Application.Models;
namespace RENNOTIA.Valtelix.UI.Models
{
    /// <summary>
    /// Holds a TarafHesabViewModel plus four string members. The strings are not typed as bools, so
    /// any text passes through unchecked.
    /// </summary>
    public class AccountSideViewModel
    {
        public TarafHesabViewModel? TarafHesab { get; set; }
        public string? IsAmani { get; set; }
        public string? ParkLock { get; set; }
        public string? NasbMojadad { get; set; }
        public string? ValidLock { get; set; }
    }

    public class UserInfoParamModel
    {
        public string? Name { get; set; }
        public string? MobileNo { get; set; }
        public string? Email { get; set; }
    }

    /// <summary>
    /// Adds ValidCode, Phone and Address to the name, mobile and email members it inherits.
    /// </summary>
    public class SaveUserInfoParamModel : UserInfoParamModel
    {
        public int ValidCode { get; set; }
        public string? Phone { get; set; }
        public string? Address { get; set; }
    }

    public class ValidateLockSerialParamModel
    {
        public string? LockSerial { get; set; }
        public int Type { get; set; }
        public string? MobileNo { get; set; }
    }

    /// <summary>
    /// Adds TarafHesab, RandomCode and SenfName to the three inherited validation members, so a
    /// registration request also carries every validation field.
    /// </summary>
    public class RegisterLockSerialParamModel : ValidateLockSerialParamModel
    {
        public TarafHesabViewModel? TarafHesab { get; set; }
        public int RandomCode { get; set; }
        public string? SenfName { get; set; }
    }

    /// <summary>
    /// The picture and the stamp each appear twice, as a byte array and as a string, and nothing
    /// keeps either pair in step.
    /// </summary>
    public class CompanyInfoModel
    {
        public string? Name { get; set; }
        public string? OwnerName { get; set; }
        public string? NationalCode { get; set; }
        public string? EconomicCode { get; set; }
        public string? MobileNo { get; set; }
        public string? Tel { get; set; }
        public string? Address { get; set; }
        public string? PostalCode { get; set; }
        public string? Email { get; set; }
        public string? URL { get; set; }
        public string? Summery { get; set; }
        public bool IsReal { get; set; }
        public byte[]? PicThumb { get; set; }
        public string? FileImage { get; set; }
        public string? Stamp64 { get; set; }
        public byte[]? Stamp { get; set; }


    }

    public class ConfigArrayBySystemParamModel
    {
        public string? SystemName { get; set; }
    }

    public class ErrorLogModel
    {
        public int Index { get; set; }
        public string? Id { get; set; }
        public string? LockSerial { get; set; }
        public string? UserName { get; set; }
        public string? Date { get; set; }
        public string? Time { get; set; }
        public string? Message { get; set; }
        public string? Description { get; set; }
        public string? DeviceType { get; set; }
        public string? Url { get; set; }
        public string? Parameters { get; set; }
        public long __RC { get; set; }
    }

    /// <summary>
    /// Adds date, user and serial filters, all as strings, to the inherited filter members.
    /// </summary>
    public class GetErrorFileParamModel : FilterParamModel
    {
        public string? Date { get; set; }
        public string? User { get; set; }
        public string? LockSerial { get; set; }
    }

    public class DeleteErrorFileParamModel
    {
        public string? Id { get; set; }
        public string? Date { get; set; }
    }

    public class PasswordParamModel
    {
        public string? Password { get; set; }
    }

    /// <summary>
    /// UserRoleList starts as an empty list, while userRoles is a separate string that is not built
    /// from it. PicThumb and FileImage repeat the byte-array and string pair used in
    /// CompanyInfoModel.
    /// </summary>
    public class LUsers
    {
        public List<UserRoleModel> UserRoleList { get; set; } = new List<UserRoleModel> { };
        public long UserCode { get; set; }
        public string? UserName { get; set; }
        public string? PassWord { get; set; }
        public string? Reg_DateM { get; set; }
        public string? Tozihat { get; set; }
        public bool IsAdminUser { get; set; }
        public bool IsActiveUser { get; set; }
        public string? UserTelNo { get; set; }
        public long CodeTarafH { get; set; }
        public string? UserEmail { get; set; }
        public string? UserMobile { get; set; }
        public bool FourceChangePass { get; set; }
        public string? userRoles { get; set; }
        public byte[]? PicThumb { get; set; }
        public string? FileImage { get; set; }
        public bool IsRabetValtelix { get; set; }
        public long WebUserId { get; set; }
        public string? IsCheched { get; set; }
        public long State { get; set; }
        public string? SqlUserName { get; set; }
        public string? SqlPassword { get; set; }
        /// <summary>
        /// A plain flag stored next to PassWord. Nothing in this class reads the flag or changes
        /// PassWord.
        /// </summary>
        public bool EncryptedPass { get; set; }
        public string? MyShareMessage { get; set; }
        public bool Flag { get; set; }

    }

    public class UserRoleModel
    {
        public long Code { get; set; }
        public string? Name { get; set; }
        public bool HasAccess { get; set; }
    }

    /// <summary>
    /// UserRoleDetails starts empty, so a new role has no details until a caller adds them.
    /// </summary>
    public class RoleModel
    {
        public List<UserRoleDetailModel> UserRoleDetails { get; set; } = new List<UserRoleDetailModel> { };
        public long Code { get; set; }
        public string? Name { get; set; }
        public string? Summery { get; set; }
        public bool IsActive { get; set; }
        public long __RC { get; set; }
    }

    /// <summary>
    /// Self-referencing: children holds nodes of the same type, so a whole tree nests in one
    /// object. depth is a separate int that nothing here keeps in step with the actual nesting.
    /// state, a_attr and RowID are typed as object, so they accept any value.
    /// </summary>
    public class JsTreeNodeNoLazy
    {
        public string? id { get; set; }
        public string? text { get; set; }
        public int depth { get; set; }
        public List<JsTreeNodeNoLazy>? children { get; set; }
        public string? icon { get; set; }
        public string? textParent { get; set; }
        public string? code { get; set; }
        public bool find { get; set; }
        public object? state { get; set; }
        public object? a_attr { get; set; }
        public object? RowID { get; set; }
        public string? name { get; set; }
    }

    /// <summary>
    /// A flat row rather than a tree. ParentName and RowId are strings, so any link from a child to
    /// its parent depends on matching those values elsewhere.
    /// </summary>
    public class RoleAccessItem
    {
        public string? Caption { get; set; }
        public string? Code { get; set; }
        public string? Name { get; set; }
        public string? ParentName { get; set; }
        public string? RowId { get; set; }
        public bool HasAccess { get; set; }
        public bool IsMain { get; set; }
        public bool IsHeader { get; set; }
    }

    /// <summary>
    /// Pairs a nullable menu list with a single Access flag rather than one flag per menu.
    /// </summary>
    public class MenuParamModel
    {
        public List<MenuModel>? Menues { get; set; }
        public bool Access { get; set; }
    }

    public class CodeRoleParamModel
    {
        public long CodeRole { get; set; }
    }

    public class LogModel
    {
        public long Code { get; set; }
        public string? KeyValue { get; set; }
        public string? KeyName { get; set; }
        public string? UserName { get; set; }
        public long UserCode { get; set; }
        public string? MobileNo { get; set; }
        public string? TblName { get; set; }
        public string? ModifyDateLocal { get; set; }
        public DateTime? ModifyDate { get; set; }
        public string? ModifyTime { get; set; }
        public string? OperationName { get; set; }
        public string? ComputerName { get; set; }
        public long BranchCode { get; set; }
        public string? Summery { get; set; }
        public long __RC { get; set; }

    }

    public class LogParamModel : FilterParamModel
    {
        public string? FromDateLocal { get; set; }
        public string? ToDateLocal { get; set; }
        public long UserCode { get; set; }
    }

    public class BlockUserModel
    {
        public long Id { get; set; }
        public string? Date { get; set; }
        public string? Ip { get; set; }
        public string? UserName { get; set; }
    }

    public class StringIdParamModel
    {
        public string? Id { get; set; }
    }

    public class DbChangeParamModel
    {
        public bool WithCanceled { get; set; }
    }

    /// <summary>
    /// ResultList starts empty, so a result with no entries is an empty list rather than null.
    /// </summary>
    public class DbChangeResultModel
    {
        public List<DbChangeStateModel> ResultList { get; set; } = new List<DbChangeStateModel>();
    }

    public class DbChangeStateModel
    {
        public long State { get; set; }
        public long Code { get; set; }
        public string? Message { get; set; }
    }

    public class TblModel
    {
        public string? DbName { get; set; }
        public string? TblName { get; set; }
    }

    public class SaveDbChangeParamModel
    {
        public long Code { get; set; }
        public long DoneCounter { get; set; }
        public bool IsDone { get; set; }
    }

    /// <summary>
    /// ObjData is raw bytes, so whoever fills it must encode any text content.
    /// </summary>
    public class ObjModel
    {
        public string? ObjName { get; set; }
        public string? ObjType { get; set; }
        public byte[]? ObjData { get; set; }
    }

    /// <summary>
    /// Both error lists start empty, so an instance with no errors holds two empty lists rather
    /// than nulls.
    /// </summary>
    public class DbGeneralChangeResultModel
    {
        public List<ObjModel> DropErrorList { get; set; } = new List<ObjModel>();
        public List<ObjModel> CreateErrorList { get; set; } = new List<ObjModel>();
    }

    /// <summary>
    /// Base class of DictionaryParamModel in OtherModels.cs, so any member added here also appears
    /// there.
    /// </summary>
    public class LanguageCodeParamModel
    {
        public string? LanguageCode { get; set; }
    }

    public class FullNameParamModel
    {
        public string? Name { get; set; }
        public string? FullName { get; set; }
    }


}
