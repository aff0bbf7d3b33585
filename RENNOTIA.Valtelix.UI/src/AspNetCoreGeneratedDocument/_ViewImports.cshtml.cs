#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System.Net.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Diagnostics;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Mvc.Razor.TagHelpers;
#nullable restore
#line 1 "D:\ValtelixUI\Areas\Sale\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "D:\ValtelixUI\Areas\Sale\Views\_ViewImports.cshtml"
using Utils;

#line default
#line hidden
#nullable disable
}
#pragma warning restore 1591
