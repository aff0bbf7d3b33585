#pragma warning disable 1591

#pragma warning restore 1591
namespace AspNetCoreGeneratedDocument
{
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Razor;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Mvc.TagHelpers;
    using global::Microsoft.AspNetCore.Razor;
    using global::Microsoft.AspNetCore.Razor.TagHelpers;
    using global::RENNOTIA.Valtelix.UI;
}
#pragma warning restore 1591
