/*
 * Renders a modal body by handing the whole output to a view component chosen at runtime.
 * ExecuteAsync reads ComponentName and ComponentModel from the ModalLoadModel and passes them to
 * the injected Component helper, then writes the returned HTML. The Razor activator sets the
 * injected properties before ExecuteAsync runs. Of those, only Component is used here.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line (1,2)-(1,30) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Areas\AspNetCoreGeneratedDocument\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line (2,2)-(2,35) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Areas\AspNetCoreGeneratedDocument\Views\_ViewImports.cshtml"
using RENNOTIA.Shared.Common.Extensions;

#line default
#line hidden
#nullable disable
    // The two SHA-256 hashes tie this class to the content of the LoadComplex view and of the
    // shared _ViewImports file, so a change to either file shows up as a checksum mismatch.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"d80421e94b496f5b4c6499b59d8347d20a24c2894aceeb942c17f69430cffa42", @"/Views/Modal/LoadComplex.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Modal/LoadComplex.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Modal_LoadComplex : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<RENNOTIA.Valtelix.UI.Models.Modal.ModalLoadModel>
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// Model must not be null, because its properties are read straight away and a null model
        /// throws NullReferenceException. The component is looked up by name, so an unknown
        /// ComponentName fails when the page renders. The anonymous object's property "model" must
        /// match the parameter name of the component's Invoke or InvokeAsync method.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // InvokeAsync returns IHtmlContent, which Write emits as markup rather than
            // HTML-encoding it as text.
            Write(
#nullable restore
#line (1,1)-(1,85) "C:\SLN\SGC\trunk\Core Solution\Meldalix.SharedValtelix.UI\Views\Modal\LoadComplex.cshtml"
await Component.InvokeAsync(Model.ComponentName, new { model = Model.ComponentModel })

#line default
#line hidden
#nullable disable
            );
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor { get; private set; } = null!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::RENNOTIA.Valtelix.Application.Contracts.IHelpers.ITranslate translate { get; private set; } = null!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = null!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = null!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = null!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = null!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<RENNOTIA.Valtelix.UI.Models.Modal.ModalLoadModel> Html { get; private set; } = null!;
    }
}
#pragma warning restore 1591
