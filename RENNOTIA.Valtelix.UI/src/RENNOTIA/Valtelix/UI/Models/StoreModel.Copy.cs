/*
 * Defines the store types: a combo filter that adds a credit type and an optional store type, a
 * param model for saving a store with its user list, and a listing row. The param model uses the
 * StoreType enum, written as its name in JSON. StoreModel instead holds StoreType as a long and
 * its users as CodeNameViewModel entries.
 */
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Models;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class StoreFilterParamModel : FilterComboParamModel
    {
        public StoreCreditType CreditType { get; set; } 
    
        public Application.Enums.StoreType? StoreType { get; set; } 
    }

    public class StoreParamModel
    {
        public long Code { get; set; }

        public string Name { get; set; }


        [JsonConverter(typeof(JsonStringEnumConverter))]
        public Application.Enums.StoreType StoreType { get; set; }
        public long? TafsilCode { get; set; }
        public long? BranchCode { get; set; }
        public string Summery { get; set; }

        public bool IsAllProductCredit { get; set; } = false;

        public bool IsAllUserCredit { get; set; } = false;

        /// <summary>
        /// Starts empty rather than null, so a request that omits users still yields a usable list.
        /// </summary>
        public List<long> Users { get; set; } = new List<long>();
    }

    public class StoreModel
    {
        public long Code { get; set; }

        public string Name { get; set; }

        public long StoreType { get; set; }
        public long? TafsilCode { get; set; }
        public string TafsilName { get; set; }
        public long? BranchCode { get; set; }
        public string BranchName { get; set; }

        public bool IsAllProductCredit { get; set; } = false;

        public bool IsAllUserCredit { get; set; } = false;

        public string Summery { get; set; }
        public int __RowNo_ { get; set; }
        public long __RC { get; set; }

        //--Store user credit  
        public List<CodeNameViewModel> Users { get; set; } = new List<CodeNameViewModel>();
    }

}
