/*
 * Renders part of a grid on the accounting store list page: a container holding a delete button, a
 * column set, and a detail grid's columns followed by its buttons. Each container method follows
 * one pattern. It opens a tag-helper scope with a child render method as the body, creates and
 * registers the Utils tag helper, runs it, and writes its output. Then it closes the scope. The
 * shared __tagHelperExecutionContext field always points at the innermost open scope, so every
 * Begin must be matched by an End in the same method before the next sibling starts.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Utils;
    #nullable restore
    #line 1 "E:\Projects\RENNOTIA.Valtelix\RENNOTIA.Valtelix.UI\Views\Store\AccountingStoreList.cshtml"
    using System.Linq

    #line default
    #line hidden
    ;
    using Microsoft.AspNetCore.Razor;

    #nullable disable
    internal sealed partial class Views_Store_AccountingStoreList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    #nullable restore
    {
        private async global::System.Threading.Tasks.Task RenderDeleteButtonContainerAsync()
        {
            WriteLiteral("\r\n                        ");
            // RenderDeleteButtonAsync is handed over as the body delegate rather than called here,
            // so the button markup is written only when the tag helper or the fallback below asks
            // for child content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a101519", RenderDeleteButtonAsync);
            __Utils_GridViewButton = CreateTagHelper<global::Utils.GridViewButton>();
            __tagHelperExecutionContext.Add(__Utils_GridViewButton);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When GridViewButton leaves the content untouched, SetOutputContentAsync renders the
            // body delegate into the output, so the input button still appears inside the
            // container.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End pops this scope and returns the enclosing context. Reassigning the field makes
            // later writes target the parent rather than the finished scope.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    ");
        }

        private async global::System.Threading.Tasks.Task RenderDeleteButtonAsync()
        {
            WriteLiteral("\r\n                            <input type=\"button\" class=\"button-default\"");
            // The value attribute is opened, filled and closed as one unit. Its text comes from
            // translate.GetValue for the given key and is HTML-encoded because the literal flag is
            // false.
            BeginWriteAttribute("value", " value=\"", 11702, "\"", 11740, 1);
            WriteAttributeValue("", 11710, translate.GetValue("حذف سند"), 11710, 30, false);
            EndWriteAttribute();
            // type="button" means clicking never submits a form. It only runs the script function
            // openAccountingStoreDelate.
            WriteLiteral(" onclick=\"openAccountingStoreDelate()\" />\r\n                        ");
            // Awaiting a completed task lets this method fit the async body-delegate shape without
            // doing any asynchronous work.
            await global::System.Threading.Tasks.Task.CompletedTask;
        }

        private async global::System.Threading.Tasks.Task RenderColumnsAsync()
        {
            WriteLiteral("\r\n                            ");
            // This follows the same pattern as the delete container, but it wraps
            // RenderColumnsContentAsync in a GridViewColumns helper.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("columns", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a28150", RenderColumnsContentAsync);
            __Utils_GridViewColumns = CreateTagHelper<global::Utils.GridViewColumns>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumns);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                        ");
        }

        private async global::System.Threading.Tasks.Task RenderColumnsAndButtonsAsync()
        {
            WriteLiteral("\r\n                            ");
            // The columns scope is fully ended before the buttons scope begins. This keeps the two
            // helpers siblings under the caller's context rather than nested.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("columns", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a52374", RenderDetailColumnsContentAsync);
            __Utils_GridViewColumns = CreateTagHelper<global::Utils.GridViewColumns>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumns);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                            ");
            // The buttons scope is opened second, so the detail buttons markup always follows the
            // detail columns in the output.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("buttons", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a64868", RenderDetailButtonsContentAsync);
            __Utils_GridViewButtons = CreateTagHelper<global::Utils.GridViewButtons>();
            __tagHelperExecutionContext.Add(__Utils_GridViewButtons);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                        ");
        }
    }
}
#pragma warning restore 1591
