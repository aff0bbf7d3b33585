/*
 * Holds store types. StoreFilterParamModel narrows a combo lookup by credit type and an optional
 * store type. StoreParamModel carries store fields with user codes, and StoreModel adds
 * TafsilName, BranchName and code-name pairs for users.
 */
using RENNOTIA.Valtelix.Application.Enums;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class StoreFilterParamModel : FilterComboParamModel
    {
        public StoreCreditType CreditType { get; set; }
        public StoreType? StoreType { get; set; }

    }
    public class StoreParamModel
    {
        public long Code { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// StoreType is an enum serialized by member name here but a plain long in StoreModel, so
        /// moving a value from StoreModel back needs a cast to StoreType.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public StoreType StoreType { get; set; }
        public long? TafsilCode { get; set; }
        public long? BranchCode { get; set; }
        public string Summery { get; set; }
        public bool IsAllProductCredit { get; set; }
        public bool IsAllUserCredit { get; set; }
        /// <summary>
        /// Users starts as an empty list, so it is null only if explicitly set to null; the same
        /// holds for StoreModel.Users.
        /// </summary>
        public List<long> Users { get; set; } = [];
    }

    public class StoreModel
    {
        public long Code {get; set;}
        public string Name {get; set;}
        public long StoreType {get; set;}
        public long? TafsilCode { get; set; }
        public string TafsilName { get; set; }
        public long? BranchCode { get; set; }
        public string BranchName {get; set;}
        public string Summery { get; set; }
        public int __RowNo_ { get; set; }
        public long __RC { get; set; }
        public bool IsAllProductCredit { get; set; } = false;
        public bool IsAllUserCredit { get; set; } = false;
        public List<CodeNameViewModel> Users { get; set; } = [];
    }
}
