/*
 * ValtelixHelpParamModel asks for help on a form URL for one platform, sending PlatformType as its
 * enum name. ValtelixHelpModel pairs a single FormUrl with a DocumentCode and a DeviceCode.
 */
using RENNOTIA.Valtelix.UI.Utils;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class ValtelixHelpParamModel
    {
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public EnumManager.PlatformType PlatformType { get; set; }
        public string FormUrl { get; set; }
        public List<long> DocumentCodeList { get; set; }
    }
    public class ValtelixHelpModel
    {
        public string FormUrl { get; set; }
        public long DocumentCode { get; set; }
        public long DeviceCode { get; set; }
    }
}
