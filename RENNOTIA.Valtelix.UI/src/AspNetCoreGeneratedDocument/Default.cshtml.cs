/*
 * Supports a Razor page that renders an order basket for an OrderViewModel. Static predicates pick
 * out particular ActiveButton values and role limits by item name, and ToBasketRow flattens an
 * OrderDetail into an anonymous row object. Two template methods emit script elements through the
 * tag helper pipeline. Both templates reuse the class's shared tag helper fields and execution
 * context, so each one brackets its work with Begin/End on the scope manager and
 * PushWriter/PopWriter, which leaves the surrounding page's context and writer as they were once
 * it finishes.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Razor.TagHelpers;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using RENNOTIA.Valtelix.Application.DTOs.General.Role;
    using RENNOTIA.Valtelix.Application.Models;

    internal sealed partial class Views_Shared_Components_Basket_Default : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<OrderViewModel>
    {
        private static bool IsPaymentType(ActiveButton x) => x == ActiveButton.PaymentType;

        private static bool IsCloseType(ActiveButton x) => x == ActiveButton.CloseType;

        private static bool IsCloseOrComplateRequest(ActiveButton x) => x == ActiveButton.CloseOrComplateRequest;

        /// <summary>
        /// Matches by exact, case-sensitive string equality on ItemName, so a null ItemName yields
        /// false.
        /// </summary>
        private static bool IsEditSaloonLimit(RoleLimitDto x) => x.ItemName == "btnEditSaloon";

        private static bool IsCanceledSaloonLimit(RoleLimitDto x) => x.ItemName == "btnCanceledSaloon";

        private static bool IsContainerOp(ActiveButton x) => x == ActiveButton.ContainerOp;

        private static bool IsCancelSaloon(ActiveButton x) => x == ActiveButton.CancelSaloon;

        private static bool IsCompleteOrder(ActiveButton x) => x == ActiveButton.CompleteOrder;

        private static bool IsAssignCourier(ActiveButton x) => x == ActiveButton.AssignCourier;

        private static bool IsShowStatus(ActiveButton x) => x == ActiveButton.ShowStatus;

        private static bool IsResolveEquality(ActiveButton x) => x == ActiveButton.ResolveEquality;

        private static bool IsReturnDeletedOrder(ActiveButton x) => x == ActiveButton.ReturnDeletedOrder;

        /// <summary>
        /// Price is 0 unless Qty is positive. SumPrice becomes a per-unit figure by dividing the
        /// line total by Qty, guarded only against zero: SumPrice 30 with Qty 3 gives 10, Qty 0
        /// gives 0, and Qty -2 gives Price 0 but SumPrice -15. A null Modifiers collection becomes
        /// an empty array, so consumers always get an array. itemInf, Discountable and __tabeIndex
        /// are fixed values, not read from the item.
        /// </summary>
        private static object ToBasketRow(OrderDetail item) => new
        {
            code = item.Code,
            isPrimary = item.IsPrimary,
            itemInf = new { id = 0, type = 0, name = "", title = "", count = 0 },
            ProductCode = item.ProductCode,
            ProductName = item.ProductName,
            Qty = item.Qty,
            Price = item.Qty > 0 ? item.NetPrice : 0,
            Discount = item.Discount,
            SumPrice = item.Qty != 0 ? item.SumPrice / item.Qty : 0,
            Tax = item.TotalTaxInLine,
            Toll = item.TotalTollInLine,
            Discountable = false,
            RowNo = item.RowNo,
            Summary = item.Summary,
            Modifiers = item.Modifiers?.Select(mod => new
            {
                code = mod.Code,
                name = mod.Name,
                price = mod.Price,
            }).ToArray() ?? new object[0],
            HasAutoOpenModifier = item.HasAutoOpenModifier,
            __tabeIndex = 99
        };

        /// <summary>
        /// Casts to the enum's underlying numeric value, so the result depends on the numbers
        /// assigned in ActiveButton.
        /// </summary>
        private static int ToButtonValue(ActiveButton x) => (int)x;

        #pragma warning disable 1998
        /// <summary>
        /// Returns a HelperResult that writes a script element whose type and src come from stored
        /// attributes 44 and 45. Nothing is written until the result is rendered to a writer.
        /// </summary>
        private HelperResult ScriptReferenceTemplate(object item) => new HelperResult(async writer =>
        {
            // Redirects Write calls to the writer handed in by the HelperResult until PopWriter
            // below restores the previous one.
            PushWriter(writer);
            // Opens a new execution context for a script element with an empty body. It replaces
            // the shared field until End hands back the outer context.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", TagMode.StartTagAndEndTag, "1b8894cc76385d3d3a05f99c28d087d6f0843f590e607b3cbab84f818656f893122263", async () => { });
            // The URL resolution helper, the ASP.NET Core script helper and the WebOptimizer
            // script helper are all added to the same context and run together below.
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
            __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
            __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
            // Type and Src are set on the ASP.NET Core helper and also registered as attributes on
            // the context, so the other helpers can see them.
            __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Type = (string)__tagHelperAttribute_44.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_44);
            __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Src = (string)__tagHelperAttribute_45.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_45);
            // Runs every attached helper against the context, letting each one rewrite the output.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // The element's own body is rendered only when no helper has replaced the content.
            // Here that body is the empty one passed to Begin.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End returns the enclosing context, which must be stored back so later tag helpers on
            // the page use the right one.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            PopWriter();
        });
        #pragma warning restore 1998

        /// <summary>
        /// Takes the script body as a delegate and returns a factory, so the same inline script can
        /// be produced for any item. Unlike the reference template, it sets no Src and adds no URL
        /// resolution helper.
        /// </summary>
        private Func<object, HelperResult> InlineScriptTemplate(Func<Task> scriptContent) => item => new HelperResult(async writer =>
        {
            PushWriter(writer);
            // scriptContent becomes the element's body and runs when child content is requested,
            // at the latest through SetOutputContentAsync below.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", TagMode.StartTagAndEndTag, "1b8894cc76385d3d3a05f99c28d087d6f0843f590e607b3cbab84f818656f893124877", scriptContent);
            __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
            __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
            __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Type = (string)__tagHelperAttribute_44.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_44);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If a helper has already set the content, scriptContent is not run here.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            PopWriter();
        });
    }
}
#pragma warning restore 1591
