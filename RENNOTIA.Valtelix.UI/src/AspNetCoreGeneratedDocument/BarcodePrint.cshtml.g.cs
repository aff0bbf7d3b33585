#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    #nullable restore
#line 1 "F:\Projects\Valtelix\Valtelix.Net\UI\RENNOTIA.Valtelix.UI\Views\_ViewImports.cshtml"

#line default
#line hidden
    internal sealed partial class Views_Sale_BarcodePrint : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        private static class __Razor_TagHelper_Async_Task
        {
            public static async global::System.Threading.Tasks.Task __Razor_TagHelper_Async_Task0(global::AspNetCoreGeneratedDocument.Views_Sale_BarcodePrint __rzDirStack) => __rzDirStack.Write(__rzDirStack.translate.GetValue("استاندارد E128"));

            public static async global::System.Threading.Tasks.Task __Razor_TagHelper_Async_Task1(global::AspNetCoreGeneratedDocument.Views_Sale_BarcodePrint __rzDirStack)
            {
                __rzDirStack.WriteLiteral("\r\n    ");
                __rzDirStack.__tagHelperExecutionContext = __rzDirStack.__tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d30748163765", async() => {
                    }
                );
                __rzDirStack.__tagHelperExecutionContext.Add(__rzDirStack.__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = __rzDirStack.CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>());
                __rzDirStack.__tagHelperExecutionContext.Add(__rzDirStack.__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = __rzDirStack.CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>());
                __rzDirStack.__tagHelperExecutionContext.Add(__rzDirStack.__WebOptimizer_TagHelpersDynamic_ScriptTagHelper = __rzDirStack.CreateTagHelper<global::WebOptimizer.TagHelpersDynamic.ScriptTagHelper>());
                __rzDirStack.__tagHelperExecutionContext.Add(__rzDirStack.__WebOptimizer_Taghelpers_ScriptTagHelper = __rzDirStack.CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>());
#nullable restore
#line (196,22)-(196,69) 96 "F:\Projects\Valtelix\Valtelix.Net\UI\RENNOTIA.Valtelix.UI\Views\Sale\BarcodePrint.cshtml"
__rzDirStack.__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Src = (string)__tagHelperAttribute_42.Value;

#nullable disable
                __rzDirStack.__tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_42);
                __rzDirStack.__WebOptimizer_TagHelpersDynamic_ScriptTagHelper.Src = (string)__tagHelperAttribute_42.Value;
                __rzDirStack.__tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_42);
#nullable restore
#line (198,29)-(198,39) 96 "F:\Projects\Valtelix\Valtelix.Net\UI\RENNOTIA.Valtelix.UI\Views\Sale\BarcodePrint.cshtml"
__rzDirStack.__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.AppendVersion = true;

#line default
#line hidden
#nullable disable
                __rzDirStack.__tagHelperExecutionContext.AddTagHelperAttribute("asp-append-version", __rzDirStack.__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.AppendVersion, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                __rzDirStack.__WebOptimizer_TagHelpersDynamic_ScriptTagHelper.AppendVersion = __rzDirStack.__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.AppendVersion;
                await __rzDirStack.__tagHelperRunner.RunAsync(__rzDirStack.__tagHelperExecutionContext);
                if (!__rzDirStack.__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __rzDirStack.__tagHelperExecutionContext.SetOutputContentAsync();
                }
                __rzDirStack.Write(__rzDirStack.__tagHelperExecutionContext.Output);
                __rzDirStack.__tagHelperExecutionContext = __rzDirStack.__tagHelperScopeManager.End();
                __rzDirStack.WriteLiteral("\r\n");
            }

            public static async global::System.Threading.Tasks.Task __Razor_TagHelper_Async_Task2(global::AspNetCoreGeneratedDocument.Views_Sale_BarcodePrint __rzDirStack)
            {
                __rzDirStack.WriteLiteral("\r\n                                ");
                __rzDirStack.__tagHelperExecutionContext = __rzDirStack.__tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074861378", async() => {
                    }
                );
                __rzDirStack.__tagHelperExecutionContext.Add(__rzDirStack.__Utils_GridViewColumn = __rzDirStack.CreateTagHelper<global::Utils.GridViewColumn>());
#nullable restore
#line (266,61)-(266,74) 96 "F:\Projects\Valtelix\Valtelix.Net\UI\RENNOTIA.Valtelix.UI\Views\Sale\BarcodePrint.cshtml"
__rzDirStack.__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_10.Value;

#nullable disable
                __rzDirStack.__tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_10);
                __rzDirStack.BeginWriteTagHelperAttribute();
                __rzDirStack.WriteLiteral(__rzDirStack.translate.GetValue("شناسه"));
                __rzDirStack.__tagHelperStringValueBuffer = __rzDirStack.EndWriteTagHelperAttribute();
                __rzDirStack.__Utils_GridViewColumn.Caption = __rzDirStack.__tagHelperStringValueBuffer;
                __rzDirStack.__tagHelperExecutionContext.AddTagHelperAttribute("caption", __rzDirStack.__Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line (267,66)-(267,68) 96 "F:\Projects\Valtelix\Valtelix.Net\UI\RENNOTIA.Valtelix.UI\Views\Sale\BarcodePrint.cshtml"
__rzDirStack.__Utils_GridViewColumn.Width = 80;

#line default
#line hidden
#nullable disable
                __rzDirStack.__tagHelperExecutionContext.AddTagHelperAttribute("width", __rzDirStack.__Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                await __rzDirStack.__tagHelperRunner.RunAsync(__rzDirStack.__tagHelperExecutionContext);
                if (!__rzDirStack.__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __rzDirStack.__tagHelperExecutionContext.SetOutputContentAsync();
                }
                __rzDirStack.Write(__rzDirStack.__tagHelperExecutionContext.Output);
                __rzDirStack.__tagHelperExecutionContext = __rzDirStack.__tagHelperScopeManager.End();
                __rzDirStack.WriteLiteral("\r\n                                ");
                __rzDirStack.__tagHelperExecutionContext = __rzDirStack.__tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074863655", async() => {
                    }
                );
                __rzDirStack.__tagHelperExecutionContext.Add(__rzDirStack.__Utils_GridViewColumn = __rzDirStack.CreateTagHelper<global::Utils.GridViewColumn>());
#nullable restore
#line (268,61)-(268,74) 96 "F:\Projects\Valtelix\Valtelix.Net\UI\RENNOTIA.Valtelix.UI\Views\Sale\BarcodePrint.cshtml"
__rzDirStack.__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_11.Value;

#nullable disable
                __rzDirStack.__tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_11);
                __rzDirStack.BeginWriteTagHelperAttribute();
                __rzDirStack.WriteLiteral(__rzDirStack.translate.GetValue("نام"));
                __rzDirStack.__tagHelperStringValueBuffer = __rzDirStack.EndWriteTagHelperAttribute();
                __rzDirStack.__Utils_GridViewColumn.Caption = __rzDirStack.__tagHelperStringValueBuffer;
                __rzDirStack.__tagHelperExecutionContext.AddTagHelperAttribute("caption", __rzDirStack.__Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line (269,66)-(269,69) 96 "F:\Projects\Valtelix\Valtelix.Net\UI\RENNOTIA.Valtelix.UI\Views\Sale\BarcodePrint.cshtml"
__rzDirStack.__Utils_GridViewColumn.Width = 150;

#line default
#line hidden
#nullable disable
                __rzDirStack.__tagHelperExecutionContext.AddTagHelperAttribute("width", __rzDirStack.__Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                await __rzDirStack.__tagHelperRunner.RunAsync(__rzDirStack.__tagHelperExecutionContext);
                if (!__rzDirStack.__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __rzDirStack.__tagHelperExecutionContext.SetOutputContentAsync();
                }
                __rzDirStack.Write(__rzDirStack.__tagHelperExecutionContext.Output);
                __rzDirStack.__tagHelperExecutionContext = __rzDirStack.__tagHelperScopeManager.End();
                __rzDirStack.WriteLiteral("\r\n                            ");
            }

            public static async global::System.Threading.Tasks.Task __Razor_TagHelper_Async_Task3(global::AspNetCoreGeneratedDocument.Views_Sale_BarcodePrint __rzDirStack)
            {
                __rzDirStack.WriteLiteral("\r\n                                ");
                __rzDirStack.__tagHelperExecutionContext = __rzDirStack.__tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074876213", async() => {
                    }
                );
                __rzDirStack.__tagHelperExecutionContext.Add(__rzDirStack.__Utils_GridViewColumn = __rzDirStack.CreateTagHelper<global::Utils.GridViewColumn>());
#nullable restore
#line (485,61)-(485,74) 96 "F:\Projects\Valtelix\Valtelix.Net\UI\RENNOTIA.Valtelix.UI\Views\Sale\BarcodePrint.cshtml"
__rzDirStack.__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_10.Value;

#nullable disable
                __rzDirStack.__tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_10);
                __rzDirStack.BeginWriteTagHelperAttribute();
                __rzDirStack.WriteLiteral(__rzDirStack.translate.GetValue("شناسه"));
                __rzDirStack.__tagHelperStringValueBuffer = __rzDirStack.EndWriteTagHelperAttribute();
                __rzDirStack.__Utils_GridViewColumn.Caption = __rzDirStack.__tagHelperStringValueBuffer;
                __rzDirStack.__tagHelperExecutionContext.AddTagHelperAttribute("caption", __rzDirStack.__Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line (486,66)-(486,68) 96 "F:\Projects\Valtelix\Valtelix.Net\UI\RENNOTIA.Valtelix.UI\Views\Sale\BarcodePrint.cshtml"
__rzDirStack.__Utils_GridViewColumn.Width = 80;

#line default
#line hidden
#nullable disable
                __rzDirStack.__tagHelperExecutionContext.AddTagHelperAttribute("width", __rzDirStack.__Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                await __rzDirStack.__tagHelperRunner.RunAsync(__rzDirStack.__tagHelperExecutionContext);
                if (!__rzDirStack.__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __rzDirStack.__tagHelperExecutionContext.SetOutputContentAsync();
                }
                __rzDirStack.Write(__rzDirStack.__tagHelperExecutionContext.Output);
                __rzDirStack.__tagHelperExecutionContext = __rzDirStack.__tagHelperScopeManager.End();
                __rzDirStack.WriteLiteral("\r\n                                ");
                __rzDirStack.__tagHelperExecutionContext = __rzDirStack.__tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7052cdeda294a4d39b2f0343c1873d919505b7a8f73eb7339cc1dc8e40d3074878490", async() => {
                    }
                );
                __rzDirStack.__tagHelperExecutionContext.Add(__rzDirStack.__Utils_GridViewColumn = __rzDirStack.CreateTagHelper<global::Utils.GridViewColumn>());
#nullable restore
#line (487,61)-(487,74) 96 "F:\Projects\Valtelix\Valtelix.Net\UI\RENNOTIA.Valtelix.UI\Views\Sale\BarcodePrint.cshtml"
__rzDirStack.__Utils_GridViewColumn.Name = (string)__tagHelperAttribute_11.Value;

#nullable disable
                __rzDirStack.__tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_11);
                __rzDirStack.BeginWriteTagHelperAttribute();
                __rzDirStack.WriteLiteral(__rzDirStack.translate.GetValue("نام"));
                __rzDirStack.__tagHelperStringValueBuffer = __rzDirStack.EndWriteTagHelperAttribute();
                __rzDirStack.__Utils_GridViewColumn.Caption = __rzDirStack.__tagHelperStringValueBuffer;
                __rzDirStack.__tagHelperExecutionContext.AddTagHelperAttribute("caption", __rzDirStack.__Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line (488,66)-(488,69) 96 "F:\Projects\Valtelix\Valtelix.Net\UI\RENNOTIA.Valtelix.UI\Views\Sale\BarcodePrint.cshtml"
__rzDirStack.__Utils_GridViewColumn.Width = 150;

#line default
#line hidden
#nullable disable
                __rzDirStack.__tagHelperExecutionContext.AddTagHelperAttribute("width", __rzDirStack.__Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                await __rzDirStack.__tagHelperRunner.RunAsync(__rzDirStack.__tagHelperExecutionContext);
                if (!__rzDirStack.__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __rzDirStack.__tagHelperExecutionContext.SetOutputContentAsync();
                }
                __rzDirStack.Write(__rzDirStack.__tagHelperExecutionContext.Output);
                __rzDirStack.__tagHelperExecutionContext = __rzDirStack.__tagHelperScopeManager.End();
                __rzDirStack.WriteLiteral("\r\n                            ");
            }
        }
    }
}
#pragma warning restore 1591
