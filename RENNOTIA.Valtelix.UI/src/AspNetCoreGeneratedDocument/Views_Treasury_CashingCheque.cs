/*
 * Writes two "columns" elements, each handled by a Utils.GridViewColumns tag helper, into the page
 * output through the shared bgzr page object. Both methods follow the same steps. They write
 * leading whitespace, open a tag-helper scope and attach a new tag helper. They then run it, fall
 * back to the element's own child content if the helper left it unchanged, write the result and
 * close the scope. The scope's Begin and End calls must pair, because
 * bgzr.__tagHelperExecutionContext is shared state that End restores.
 */
namespace AspNetCoreGeneratedDocument
{
    using Microsoft.FeatureManagement;
    using Microsoft.FeatureManagement.Mvc;
    using System;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ModelBinding;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using RENNOTIA.Valtelix.UI;
    using RENNOTIA.Valtelix.UI.Models;

    internal sealed partial class Views_Treasury_CashingCheque : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        private sealed partial class eza
        {
            internal async Task RenderFirstGridColumnsAsync()
            {
                bgzr.WriteLiteral("\r\n                        ");
                // Begin pushes a new execution context for this element. The child-content
                // delegate is created only on the first call and reused afterwards through the
                // cached field.
                bgzr.__tagHelperExecutionContext = bgzr.__tagHelperScopeManager.Begin("columns", TagMode.StartTagAndEndTag, "262f87f81f59923994a54f124917c3f8b8cd48f5c8bc0ada57208960890c634756667", bgzt ?? (bgzt = new Func<Task>(bhab)));
                bgzr.__Utils_GridViewColumns = bgzr.CreateTagHelper<global::Utils.GridViewColumns>();
                bgzr.__tagHelperExecutionContext.Add(bgzr.__Utils_GridViewColumns);
                await bgzr.__tagHelperRunner.RunAsync(bgzr.__tagHelperExecutionContext);
                // When the tag helper leaves the content unchanged, the element's own inner markup
                // is rendered through the delegate so that it still appears in the output.
                if (!bgzr.__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await bgzr.__tagHelperExecutionContext.SetOutputContentAsync();
                }
                bgzr.Write(bgzr.__tagHelperExecutionContext.Output);
                // End pops this scope and gives back the enclosing context, so later tag helpers
                // on the page attach to the right parent.
                bgzr.__tagHelperExecutionContext = bgzr.__tagHelperScopeManager.End();
                bgzr.WriteLiteral("\r\n                    ");
            }

            internal async Task RenderSecondGridColumnsAsync()
            {
                bgzr.WriteLiteral("\r\n                        ");
                // Same sequence as the first method. It uses its own id string and its own cached
                // delegate, so each column block renders its own inner content.
                bgzr.__tagHelperExecutionContext = bgzr.__tagHelperScopeManager.Begin("columns", TagMode.StartTagAndEndTag, "262f87f81f59923994a54f124917c3f8b8cd48f5c8bc0ada57208960890c634780115", bgzu ?? (bgzu = new Func<Task>(bhad)));
                bgzr.__Utils_GridViewColumns = bgzr.CreateTagHelper<global::Utils.GridViewColumns>();
                bgzr.__tagHelperExecutionContext.Add(bgzr.__Utils_GridViewColumns);
                await bgzr.__tagHelperRunner.RunAsync(bgzr.__tagHelperExecutionContext);
                if (!bgzr.__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await bgzr.__tagHelperExecutionContext.SetOutputContentAsync();
                }
                bgzr.Write(bgzr.__tagHelperExecutionContext.Output);
                bgzr.__tagHelperExecutionContext = bgzr.__tagHelperScopeManager.End();
                bgzr.WriteLiteral("\r\n                    ");
            }
        }
    }
}
