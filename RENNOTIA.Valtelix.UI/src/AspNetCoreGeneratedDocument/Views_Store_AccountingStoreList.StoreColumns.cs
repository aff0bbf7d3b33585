#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.AspNetCore;
    using RENNOTIA.Valtelix.Application.Queries.Common;
    using RENNOTIA.Valtelix.UI.Utils.Configuration;
    using RENNOTIA.Shared.Common.Messaging.Queries;
    using Microsoft.AspNetCore.Authorization;
    using Utils;

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a", @"/Views/Store/AccountingStoreList.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Store/AccountingStoreList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed partial class Views_Store_AccountingStoreList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        private async System.Threading.Tasks.Task RenderStoreColumnsAsync() {
                WriteLiteral("\r\n                                ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a28476", async() => {
                }
                );
                __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_2.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
                BeginWriteTagHelperAttribute();
#nullable restore
#line (112,62)-(112,84) 15 "C:\Projects\IGRP\Views\Store\AccountingStoreList.cshtml"
WriteLiteral(translate.GetValue("شناسه کالا"));

#line default
#line hidden
#nullable disable
                __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                __Utils_GridViewColumn.Width = 80;
                __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                                ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a30771", async() => {
                }
                );
                __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_3.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
                BeginWriteTagHelperAttribute();
#nullable restore
#line (113,63)-(113,84) 15 "C:\Projects\IGRP\Views\Store\AccountingStoreList.cshtml"
WriteLiteral(translate.GetValue("نام کالا"));

#line default
#line hidden
#nullable disable
                __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                __Utils_GridViewColumn.Width = 150;
                __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                                ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a33065", async() => {
                }
                );
                __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_4.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_4);
                BeginWriteTagHelperAttribute();
#nullable restore
#line (114,66)-(114,89) 15 "C:\Projects\IGRP\Views\Store\AccountingStoreList.cshtml"
WriteLiteral(translate.GetValue("واحد اصلی"));

#line default
#line hidden
#nullable disable
                __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                __Utils_GridViewColumn.Width = 100;
                __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                                ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a35359", async() => {
                }
                );
                __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_5.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_5);
                BeginWriteTagHelperAttribute();
#nullable restore
#line (115,65)-(115,88) 15 "C:\Projects\IGRP\Views\Store\AccountingStoreList.cshtml"
WriteLiteral(translate.GetValue("تاریخ سند"));

#line default
#line hidden
#nullable disable
                __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                __Utils_GridViewColumn.Width = 90;
                __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                                ");
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("column", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a37653", async() => {
                }
                );
                __Utils_GridViewColumn = CreateTagHelper<global::Utils.GridViewColumn>();
                __tagHelperExecutionContext.Add(__Utils_GridViewColumn);
                __Utils_GridViewColumn.Name = (string)__tagHelperAttribute_6.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_6);
                BeginWriteTagHelperAttribute();
#nullable restore
#line (116,63)-(116,84) 15 "C:\Projects\IGRP\Views\Store\AccountingStoreList.cshtml"
WriteLiteral(translate.GetValue("نوع سند"));

#line default
#line hidden
#nullable disable
                __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
                __Utils_GridViewColumn.Caption = __tagHelperStringValueBuffer;
                __tagHelperExecutionContext.AddTagHelperAttribute("caption", __Utils_GridViewColumn.Caption, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                __Utils_GridViewColumn.Width = 100;
                __tagHelperExecutionContext.AddTagHelperAttribute("width", __Utils_GridViewColumn.Width, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                            ");
        }
    }
}
#pragma warning restore 1591
