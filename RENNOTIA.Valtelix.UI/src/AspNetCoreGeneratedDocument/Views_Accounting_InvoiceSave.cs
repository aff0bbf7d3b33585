#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #nullable restore
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    #nullable disable
    using global::Microsoft.AspNetCore.Razor;
    using global::Microsoft.AspNetCore.Mvc.Razor;
    using global::RENNOTIA.Valtelix.UI;
    using global::RENNOTIA.Valtelix.UI.Models;
    using global::Microsoft.AspNetCore.Http;
    using global::RENNOTIA.Valtelix.UI.Utils;
    using global::Microsoft.AspNetCore.Mvc.ModelBinding;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.Localization;
    using global::Microsoft.AspNetCore.SignalR;
    using global::Shared.Kernel;
    using global::Shared.Common;
    using global::Shared.Common.Collections;
    using global::Shared.Common.Dtos;
    using global::Shared.Common.Extensions;
    using global::RENNOTIA.Valtelix.Application;
    using global::RENNOTIA.Valtelix.Domain;

#line default
#line hidden
#nullable disable
    internal sealed partial class Views_Accounting_InvoiceSave : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<InvoiceSaveViewModel>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
 
    ViewBag.Theme = ConstantParameter.GetParameterValue("Theme");

#line default
#line hidden
#nullable disable
            WriteLiteral("    <div class=\"Page-Title\">\r\n        ");
#nullable restore
   await Html.RenderPartialAsync("~/Views/Shared/PageTitle.cshtml");

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
        <div class=""toolbar clearfix toolbarSearch"" style="" margin:0 0 0 2px;"">
            <div>
                <div class=""button-menu-mobile open-left"" id=""sideMenuButton"">
                    <i class=""mdi mdi-menu mdi-icon-style""></i>
                </div>
                <div class=""containerTitle"">
                    <div class=""appToolbar-item"">
                        صفحه ثبت فاکتورها
                        <span class=""page-Code"" id=""codeRef"">1001</span>
                    </div>
                </div>
            </div>
            <div class=""actionbar"">
                

            </div>
            <div class=""containerNavi"">
                <div class=""actionToolbar"">
                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f5334", async() => {
                WriteLiteral("\r\n                        ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f5603", async() => {
                    WriteLiteral("\r\n                            ");
                    __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "dfa60ba2ef253083759fa7630870752ca41614a279898c568f24b76aad161e7f72588", async() => {
                    }
                    );
                    __Utils_GridViewButton = CreateTagHelper<global::Utils.GridViewButton>();
                    __tagHelperExecutionContext.Add(__Utils_GridViewButton);
                    await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                    if (!__tagHelperExecutionContext.Output.IsContentModified)
                    {
                        await __tagHelperExecutionContext.SetOutputContentAsync();
                    }
                    Write(__tagHelperExecutionContext.Output);
                    __tagHelperExecutionContext = __tagHelperScopeManager.End();
                    WriteLiteral("\r\n                        ");
                }
                );
                __Utils_GridViewButton = CreateTagHelper<global::Utils.GridViewButton>();
                __tagHelperExecutionContext.Add(__Utils_GridViewButton);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                    ");
            }
            );
            __Utils_GridViewButton = CreateTagHelper<global::Utils.GridViewButton>();
            __tagHelperExecutionContext.Add(__Utils_GridViewButton);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
