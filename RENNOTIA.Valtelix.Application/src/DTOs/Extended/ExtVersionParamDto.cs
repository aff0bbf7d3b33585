using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.Extended
{
    /// <summary>
    /// Release note input: a version name and date with the list of changes it contains.
    /// </summary>
    public class VersionParamDto
    {
        public string CreateDate { get; set; }

        public string Name { get; set; }

        public IEnumerable<VersionChangeParamDto> Details { get; set; }
    }
    /// <summary>
    /// One change entry; Type, PlatFormType and SubSystemCode are the byte codes listed in the
    /// remarks below, stored without enum checking.
    /// </summary>
    public class VersionChangeParamDto
    {
        /// <summary>
        /// عنوان تغییر
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// نوع تغییر
        /// </summary>
        /// <remarks>1- برای فروش دوم
        /// 2- امکان کسری</remarks>
        public byte Type { get; set; }

        /// <summary>
        /// پلن فرم
        /// </summary>
        /// <remarks>
        /// 0- هردو
        /// 1- رستوران
        /// 2- نمایندگی
        /// </remarks>
        public byte PlatFormType { get; set; }

        /// <summary>
        /// زیرسیستم
        /// </summary>
        /// <remarks>
        /// 1- اینوتری
        /// 2- قیمت
        /// 3- رستوران
        /// 4- حسابداری
        /// 5- سخت افزار
        /// 6- سپیدار
        /// 7-
        /// 8- لاک
        /// 9- ابزار
        /// </remarks>
        public byte SubSystemCode { get; set; }
    }
    /// <summary>
    /// Read model of a change, joined with the version it belongs to and a display name for its
    /// type.
    /// </summary>
    public class VersionChangeDto
    {
        public long Code { get; set; }

        public string Title { get; set; }

        public byte Type { get; set; }
        
        public string TypeName { get; set; }

        public byte PlatFormType { get; set; }

        public byte SubSystemCode { get; set; }

        public string VersionName { get; set; }

        public string VersionPersianDate { get; set; }
    }
}
