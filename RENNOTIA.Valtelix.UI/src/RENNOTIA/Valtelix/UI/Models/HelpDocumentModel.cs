/*
 * Data shapes for help documents and the requests that look them up. Each enum property carries
 * JsonStringEnumConverter, so HelpType and PlatformType travel as names rather than numbers.
 * HelpDocumentParamModel differs from HelpSystemParamModel in two ways: its HelpType may be null,
 * and it adds a CodeList.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using RENNOTIA.Valtelix.UI.Utils;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class HelpDocumentModel
    {
        public int Code { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// HelpType is nullable, so a document may have no help type; HelpTypeName is a separate
        /// string and is not computed from it.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public Nullable<EnumManager.HelpType> HelpType { get; set; }
        public string HelpTypeName { get; set; }
        public long SystemCode { get; set; }
        public string SystemName { get; set; }
        public long SubjectCode { get; set; }
        public long CodeItem { get; set; }
        public bool Selected { get; set; }
        public string Link { get; set; }
    }
    public class HelpDocumentParamModel
    {
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public Nullable<EnumManager.HelpType> HelpType { get; set; }
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public EnumManager.PlatformType PlatformType { get; set; }
        public List<long> CodeList { get; set; }

    }
    public class HelpSystemParamModel
    {
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public EnumManager.HelpType HelpType { get; set; }
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public EnumManager.PlatformType PlatformType { get; set; }
    }
    public class FormUrlParamModel
    {
        public string FormUrl { get; set; }
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public EnumManager.PlatformType PlatformType { get; set; }
    }
}
