#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "/Views/Accounting/InvoiceSave.cshtml"
using RENNOTIA.Valtelix.Application.CQRS;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/Views/Accounting/InvoiceSave.cshtml"
using RENNOTIA.Valtelix.Application.CQRS.BankAccount.Queries.GetBankAccounts;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "/Views/Accounting/InvoiceSave.cshtml"
using RENNOTIA.Valtelix.Application.CQRS.Currency.Queries.GetCurrencies;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "/Views/Accounting/InvoiceSave.cshtml"
using RENNOTIA.Valtelix.Application.CQRS.InvoicePaymentMethod.Queries.GetInvoicePaymentMethods;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "/Views/Accounting/InvoiceSave.cshtml"
using RENNOTIA.Valtelix.Application.CQRS.LookUpDetail.Queries.GetLookUpDetailsByType;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "/Views/Accounting/InvoiceSave.cshtml"
using RENNOTIA.Valtelix.Domain.Interfaces;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "/Views/Accounting/InvoiceSave.cshtml"
using RENNOTIA.Valtelix.UI.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "/Views/Accounting/InvoiceSave.cshtml"
using System.Text.Json;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"baca6187e6cda9a5de69e26bee8864d2c348e8b1b3db148d35ba508f0c917579", @"/Views/Accounting/InvoiceSave.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Accounting/InvoiceSave.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed partial class Views_Accounting_InvoiceSave : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<RENNOTIA.Valtelix.UI.Models.InvoiceSaveViewModel>
    {
        #nullable disable
        #nullable restore
        #line default
        #line hidden
        #nullable disable

        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral(" ");
#nullable restore
#line 11 "/Views/Accounting/InvoiceSave.cshtml"
  
    ViewData["Title"] = Model.InvoiceId == 0 ? "New Invoice" : "Edit Invoice";

#line default
#line hidden
#nullable disable

            WriteLiteral("    \r\n\r\n<partial name=\"Shared/PageTitle\" />\r\n\r\n");
#nullable restore
#line 37 "/Views/Accounting/InvoiceSave.cshtml"
 if (Model.InvoiceType == XOptions.InvoiceType.Utility)
{

#line default
#line hidden
#nullable disable

            WriteLiteral("    <partial name=\"_UtilitySave\" />\r\n");
#nullable restore
#line 39 "/Views/Accounting/InvoiceSave.cshtml"
}
else
{
   
    //Invoice specific
    var displayInvoiceForm = Model.InvoiceType == DomainConstants.InvoiceTypesValue.FinanceAndProcurement ||
                                      Model.InvoiceType == DomainConstants.InvoiceTypesValue.ProductAndInventory ||
                                      Model.InvoiceType == DomainConstants.InvoiceTypesValue.OthersProcurement;

    var displayPaymentForm = Model.InvoiceType == DomainConstants.InvoiceTypesValue.FinanceAndProcurement ||
                                      Model.InvoiceType == DomainConstants.InvoiceTypesValue.ProductAndInventory;

    var displayVatLutForm = Model.InvoiceType == DomainConstants.InvoiceTypesValue.FinanceAndProcurement ||
                                      Model.InvoiceType == DomainConstants.InvoiceTypesValue.ProductAndInventory;

    var displayPoWoForm = Model.InvoiceType == DomainConstants.InvoiceTypesValue.ProductAndInventory;

    var hideTransaction = Model.InvoiceType == DomainConstants.InvoiceTypesValue.OthersProcurement;

    var documentTypes = await Mediator.Send(new GetLookUpDetailsByTypeQuery { Code = "DOCT" });

    var invoiceCurrencies = await Mediator.Send(new GetCurrenciesQuery { Skip = 0, Take = 100, FlgInvoice = "Y" });

#line default
#line hidden
#nullable disable

            WriteLiteral("<!--Start: Invoice -->\r\n<div");
            BeginWriteAttribute("class", " class=\"", 2156, "\"", 2166, 0);
            EndWriteAttribute();
            WriteLiteral(" style=\"display: ");
#nullable restore
#line 60 "/Views/Accounting/InvoiceSave.cshtml"
                            Write(displayInvoiceForm ? "block" : "none");

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n    <form id=\"Savefrm\" class=\"needs-validation\">\r\n\r\n        <input type=\"hidden\" asp-for=\"HaveReference\" id=\"lblReferencePrompt\" />\r\n        <input type=\"hidden\" id=\"ddlInvoiceVatApplicable\" asp-for=\"FgInvoiceVatApplicable\" />\r\n        <input type=\"hidden\" id=\"ddlInvoiceVatLutApplicable\" asp-for=\"FgInvoiceVatLutApplicable\" />\r\n        <input type=\"hidden\" id=\"ddlInvoiceAitApplicable\" asp-for=\"FgInvoiceAitApplicable\" />\r\n        <input type=\"hidden\" id=\"ddlInvoiceType\" asp-for=\"FgIsServicesInvoice\" />\r\n        <input type=\"hidden\" asp-for=\"InvoiceType\" id=\"ddlInvoiceTypeS\" />\r\n        <input asp-for=\"FgCreditVat\" hidden />\r\n        <input asp-for=\"OriginalFileNames\" hidden />\r\n        <input asp-for=\"Filename\" hidden />\r\n        <input asp-for=\"Old_Filename\" hidden />\r\n        <input asp-for=\"VendorId\" id=\"ProviderIdBinder\" hidden />\r\n\r\n        ");
#nullable restore
#line 73 "/Views/Accounting/InvoiceSave.cshtml"
   Write(Html.AntiForgeryToken());

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        <div");
            BeginWriteAttribute("class", " class=\"", 3145, "\"", 3157, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n            <div");
            BeginWriteAttribute("class", " class=\"", 3191, "\"", 3200, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n                ");
#nullable restore
#line 77 "/Views/Accounting/InvoiceSave.cshtml"
           Write(await Html.PartialAsync("Sections/_FormInvoiceSave", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </div>\r\n\r\n            <div");
            BeginWriteAttribute("class", " class=\"", 3338, "\"", 3399, 0);
            WriteAttributeValue("", 3346, "card_section", 3346, 12, true);
#nullable restore
#line 80 "/Views/Accounting/InvoiceSave.cshtml"
WriteAttributeValue(" ", 3358, displayPaymentForm ? "d-block" : "d-none", 3359, 39, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                ");
#nullable restore
#line 81 "/Views/Accounting/InvoiceSave.cshtml"
           Write(await Html.PartialAsync("InvoiceSection/_PaymentSaveNeo", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </div>\r\n        </div>\r\n\r\n    </form>\r\n</div>\r\n<!--End: Invoice -->\r\n");

            WriteLiteral("<!--Start: Supporting Attachment-->\r\n<div");
            BeginWriteAttribute("class", " class=\"", 3628, "\"", 3638, 0);
            EndWriteAttribute();
            WriteLiteral(" style=\"display: ");
#nullable restore
#line 91 "/Views/Accounting/InvoiceSave.cshtml"
                            Write(displayInvoiceForm ? "block" : "none");

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n    ");
#nullable restore
#line 92 "/Views/Accounting/InvoiceSave.cshtml"
Write(await Html.PartialAsync("InvoiceSection/_Supportings", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n</div>\r\n<!--End: Supporting Attachment -->\r\n\r\n<!--Start: Optional Document & Notes-->\r\n<div");
            BeginWriteAttribute("class", " class=\"", 3919, "\"", 3929, 0);
            EndWriteAttribute();
            WriteLiteral(" style=\"display: ");
#nullable restore
#line 96 "/Views/Accounting/InvoiceSave.cshtml"
                            Write(displayInvoiceForm ? "block" : "none");

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n    ");
#nullable restore
#line 97 "/Views/Accounting/InvoiceSave.cshtml"
Write(await Html.PartialAsync("InvoiceSection/_OptionalDocumentsNotes", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n</div>\r\n<!--End: Optional Document & Notes-->\r\n\r\n<!--Start: PO/WO-->\r\n");
#nullable restore
#line 101 "/Views/Accounting/InvoiceSave.cshtml"
if (displayPoWoForm)
{

#line default
#line hidden
#nullable disable
            WriteLiteral("    <div");
            BeginWriteAttribute("class", " class=\"", 4121, "\"", 4131, 0);
            EndWriteAttribute();
            WriteLiteral(" style=\"display: ");
#nullable restore
#line 102 "/Views/Accounting/InvoiceSave.cshtml"
                                Write(displayPoWoForm ? "block" : "none");

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n        ");
#nullable restore
#line 103 "/Views/Accounting/InvoiceSave.cshtml"
   Write(await Html.PartialAsync("InvoiceSection/_InvoicePOWOSave", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    </div>\r\n");
#nullable restore
#line 105 "/Views/Accounting/InvoiceSave.cshtml"
}

#line default
#line hidden
#nullable disable
            WriteLiteral("<!--End: PO/WO-->\r\n\r\n<!--Start: VAT/LUT-->\r\n");
#nullable restore
#line 108 "/Views/Accounting/InvoiceSave.cshtml"
if (displayVatLutForm)
{

#line default
#line hidden
#nullable disable
            WriteLiteral("    <div");
            BeginWriteAttribute("class", " class=\"", 4393, "\"", 4404, 0);
            EndWriteAttribute();
            WriteLiteral(" style=\"display: ");
#nullable restore
#line 109 "/Views/Accounting/InvoiceSave.cshtml"
                                Write(displayVatLutForm ? "block" : "none");

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n        ");
#nullable restore
#line 110 "/Views/Accounting/InvoiceSave.cshtml"
   Write(await Html.PartialAsync("InvoiceSection/_VATLUTSave", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    </div>\r\n");
#nullable restore
#line 112 "/Views/Accounting/InvoiceSave.cshtml"
}

#line default
#line hidden
#nullable disable
            WriteLiteral("<!--End: VAT/LUT-->\r\n\r\n<!--Start: Summery-->\r\n<div");
            BeginWriteAttribute("class", " class=\"", 4576, "\"", 4586, 0);
            EndWriteAttribute();
            WriteLiteral(" style=\"display: ");
#nullable restore
#line 115 "/Views/Accounting/InvoiceSave.cshtml"
                            Write(displayInvoiceForm ? "block" : "none");

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n");
#nullable restore
#line 116 "/Views/Accounting/InvoiceSave.cshtml"
     if (Model.InvoiceDetails is not null && Model.InvoiceDetails.Any())
    {

#line default
#line hidden
#nullable disable
            WriteLiteral("        ");
#nullable restore
#line 117 "/Views/Accounting/InvoiceSave.cshtml"
   Write(await Html.PartialAsync("InvoiceSection/_InvoiceSummary", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 118 "/Views/Accounting/InvoiceSave.cshtml"
    }

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n");
#nullable restore
#line 120 "/Views/Accounting/InvoiceSave.cshtml"
}

#line default
#line hidden
#nullable disable
            WriteLiteral(" ");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
