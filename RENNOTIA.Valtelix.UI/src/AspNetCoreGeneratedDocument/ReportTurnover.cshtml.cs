/*
 * Renders the accounting turnover report view: it writes a single script element through two
 * script tag helpers, and that element's body is the page's client-side logic. In the browser the
 * script reads query-string flags plus fiscal-year and currency lists from hidden fields and wires
 * change handlers on the date, year and currency inputs. Every handler funnels into refresh, which
 * calls loadGrid. loadGrid calls getArticlesTurnover or getArticles, and each of those posts form
 * values through ajax. After a plain load, getSum fills the totals panel. Handlers stay inert
 * until initial has preset the document-type selection and set isFormLoaded.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #nullable restore
#line (1,8)-(1,13) "C:\Work\Gartezo\Gartezo.Net Core\RENNOTIA.Web.Valtelix\Views\_ViewImports.cshtml"
using System;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line (2,1)-(2,33) "C:\Work\Gartezo\Gartezo.Net Core\RENNOTIA.Web.Valtelix\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line (3,1)-(3,59) "C:\Work\Gartezo\Gartezo.Net Core\RENNOTIA.Web.Valtelix\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line (4,1)-(4,32) "C:\Work\Gartezo\Gartezo.Net Core\RENNOTIA.Web.Valtelix\Views\_ViewImports.cshtml"
using System.Net.Http;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line (5,1)-(5,44) "C:\Work\Gartezo\Gartezo.Net Core\RENNOTIA.Web.Valtelix\Views\_ViewImports.cshtml"
using System.Net.Http.Headers;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line (6,1)-(6,32) "C:\Work\Gartezo\Gartezo.Net Core\RENNOTIA.Web.Valtelix\Views\_ViewImports.cshtml"

#line default
#line hidden
    #nullable disable
    #nullable restore
#line (7,1)-(7,43) "C:\Work\Gartezo\Gartezo.Net Core\RENNOTIA.Web.Valtelix\Views\_ViewImports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line (8,1)-(8,29) "C:\Work\Gartezo\Gartezo.Net Core\RENNOTIA.Web.Valtelix\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI.Models;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line (11,1)-(11,32) "C:\Work\Gartezo\Gartezo.Net Core\RENNOTIA.Web.Valtelix\Views\_ViewImports.cshtml"
using WebOptimizer.Core;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line (12,1)-(12,29) "C:\Work\Gartezo\Gartezo.Net Core\RENNOTIA.Web.Valtelix\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line (13,1)-(13,37) "C:\Work\Gartezo\Gartezo.Net Core\RENNOTIA.Web.Valtelix\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.SignalR;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line (14,1)-(14,47) "C:\Work\Gartezo\Gartezo.Net Core\RENNOTIA.Web.Valtelix\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.RateLimiting;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line (15,1)-(15,44) "C:\Work\Gartezo\Gartezo.Net Core\RENNOTIA.Web.Valtelix\Views\_ViewImports.cshtml"
using RENNOTIA.Shared.Kernel.Application.Contracts;

#line default
#line hidden
    #nullable disable
    #region Metadata
    // These attributes tie the page class to its view file and to the shared view imports by
    // SHA-256 source checksum. They identify it by the view path used to locate it. The last one
    // asks the runtime to create a new type rather than patch this one when metadata is updated
    // while the app runs.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"d9c1f21ca038b00d0d0fa118892f874d93c5a4e4c9d65d07aa8a34344bb99d3b", @"/Views/Accounting/ReportTurnover.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Accounting/ReportTurnover.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #endregion
    internal sealed partial class Views_Accounting_ReportTurnover : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<AccountingReportTurnover>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Produces the page body in one pass: leading whitespace, then the script tag handled by
        /// the tag-helper runner, then trailing blank lines. The page is typed to
        /// AccountingReportTurnover, but nothing here reads the model. All data the script needs
        /// comes from hidden fields and the query string at run time.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Leading whitespace before the script element is written verbatim and is not seen by
            // any tag helper.
            WriteLiteral("\r\n    ");
            // Opens a tag-helper scope for a script element written with both start and end tags.
            // The long string is the unique id for this tag instance. The async lambda is the
            // child content, which runs only when the content is requested. The scope must be
            // closed by the matching End call below, or later tags would nest inside this one.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "d9c1f21ca038b00d0d0fa118892f874d93c5a4e4c9d65d07aa8a34344bb99d3b112131", async() => {
                // The script text is written as-is. In getSum, debit 1500 and credit 2000 give
                // balance -500, so DebitBalance shows 0 and CreditBalance shows 500. A currency
                // balance of 12.5 with DecimalCount 2 is shown as "12.50". In getValues, the query
                // flags he, hc, hf and hn push types 4, 3, 2 and 1. A sabt value of -1 becomes
                // null, 1 becomes true and anything else becomes false. An IsSettled value of 0
                // means no filter, and 1 means true. A currency code of 0 is sent as null.
                WriteLiteral(@"
        let isFormLoaded = false;
        const isTurnover = getQuery(""ismod"") === ""1"";
        const gridBuilder = $("".grid"").gridBuilder();
        const currencyTypes = JSON.parse($(""#hfCurrencyList"").val());
        const fiscalYears = JSON.parse($(""#hfFiscalYears"").val());

        function getEventLookupCombo($combo) {
            var id = $combo.attr('id');
            if (id === ""cboDocumentState"") {
                var data = [{ Code: 2, Name: window.top.temporary }, { Code: 3, Name: window.top.certain }];
                $combo.lookupBuilder().bindData(data);

            }
        }

        $(document).ready(function () {
            const builder = $("".grid"").gridBuilder();

            $(""#txtFromDate,#txtToDate"").on(""change"", function () {
                if (!isFormLoaded)
                    return;
                refresh();
            });
            $(""#cboFromYear"").lookupBuilder().onChanged(function () {
                const value = +$(""#cboFromYear"").lookupBuilder().getSelectedValue();
                const year = fiscalYears.find(x => x.Code === value);
                if (!year)
                    return;
                $(""#txtFromDate"").val(year.FromDateLocal);
                if (!isFormLoaded)
                    return;
                refresh();
            });
            $(""#cboToYear"").lookupBuilder().onChanged(function () {
                const value = +$(""#cboToYear"").lookupBuilder().getSelectedValue();
                const year = fiscalYears.find(x => x.Code === value);
                if (!year)
                    return;
                $(""#txtToDate"").val(year.ToDateLocal);
                if (!isFormLoaded)
                    return;
                refresh();
            });
            $(""#cboCurrencyType"").lookupBuilder().onChanged(async function () {
                if (!isFormLoaded)
                    return;
                await refresh();
                const currency = +$(""#cboCurrencyType"").lookupBuilder().getSelectedValue();
                const baseCurrency = +window.top.$(""#hfBaseCurrencyCode"").val();
                const isCurrencyMode = currency > 0 && currency !== baseCurrency;
                if (isCurrencyMode) {
                    const currencyName = $(""#cboCurrencyType"").lookupBuilder().getSelectedText();
                    $(""#divArz"").show();
                    $(""#divBedArz"").text(window.top.debit + "" ("" + currencyName + "")"");
                    $(""#divBesArz"").text(window.top.credit + "" ("" + currencyName + "")"");
                    return;
                }
                $(""#divArz"").hide();
            });
            builder.onExportClick(function () {
                loadGrid(""grdTurnover"", { exportExcel: true });
            });
            builder.onRowChanged(function (rowIndex) {
                rowChange(rowIndex);
            });
            initial();
        });
        async function initial() {
            if (isTurnover) {
                $("".grid"").find("".ico-filter"").hide();
            }
            $(""[data-hidden]"").remove();
            await $(""#cboDocumentType"").lookupBuilder().setSelectedValue(""1,2,3,4"");
            isFormLoaded = true;
            refresh();
        }

        async function getSum() {
            let decimalCount = 0;
            const currencyTypeCode = +$(""#cboCurrencyType"").lookupBuilder().getSelectedValue();
            const data = await getArticles(false, ""Debit=sum,Credit=sum,CurrencyDebit=sum,CurrencyCredit=sum"", false);
            const balance = data.Data.Debit - data.Data.Credit;
            const currencyBalance = data.Data.CurrencyDebit - data.Data.CurrencyCredit;
            if (currencyTypeCode > 0)
                decimalCount = currencyTypes.find(x => x.Code === currencyTypeCode).DecimalCount;
            const summary = {
                Debit: numberWithCommas(data.Data.Debit),
                Credit: numberWithCommas(data.Data.Credit),
                CurrencyDebit: numberWithCommas(data.Data.CurrencyDebit),
                CurrencyCredit: numberWithCommas(data.Data.CurrencyCredit),
                DebitBalance: balance > 0 ? numberWithCommas(balance) : 0,
                CreditBalance: balance < 0 ? numberWithCommas(Math.abs(balance)) : 0,
                CurrencyDebitBalance: currencyBalance > 0 ? numberWithCommas(currencyBalance.toFixed(decimalCount)) : 0,
                CurrencyCreditBalance: currencyBalance < 0 ? numberWithCommas(Math.abs(currencyBalance).toFixed(decimalCount)) : 0
            };
            setJsonValue(summary, "".container-summary"");
        }
        async function loadGrid(gridId, objectParameter) {
            const isExportExcel = objectParameter && objectParameter.exportExcel ? true : false;
            const actionFooter = objectParameter?.actionFooter;
            const data = isTurnover ? await getArticlesTurnover(isExportExcel, actionFooter) : await getArticles(isExportExcel, actionFooter, true);
            if (isExportExcel) {
                downloadExcel(data.Data);
                return;
            }
            if (actionFooter)
                return data.Data;
            const gridData = addRecordCount(data.Data);
            $("".grid"").gridBuilder().loadData(gridData);
            await getSum();
        }
        async function getArticlesTurnover(isExportExcel, actionFooter) {
            let data;
            let url = window.top.api.accounting.article.getTurnover;
            const builder = $("".grid"").gridBuilder();
            const body = getValues();;
            if (isExportExcel) {
                body.columns = builder.getColumns();
                url = window.top.api.accounting.article.exportExcelTurnover;
            }
            if (actionFooter) {
                body.actionFooter = actionFooter;
                url = window.top.api.accounting.article.getActionOfTurnover;
            }
            const header = await getHeader(url, JSON.stringify(body));
            await ajax({
                gridBuilder: builder,
                headers: header,
                url: url,
                data: body,
                success: function (result) {
                    data = result;
                }
            });
            return data;
        }
        async function getArticles(isExportExcel, actionFooter, loading) {
            let data;
            let url = window.top.api.accounting.article.getList;
            const builder = $("".grid"").gridBuilder();
            const values = getValues();
            const body = {
                ...values,
                filter: builder.getFilter(),
                sort: builder.getSortFields(),
                pageNo: builder.getCurrentPageNumber(),
                loadPreviousBalance: true,
                selectionCriteria: builder.selectionViewMode && builder.selectionList ? ""'"" + builder.selectionList.join(""','"") + ""'"" : null
            };
            if (isExportExcel) {
                body.columns = builder.getColumns();
                url = window.top.api.accounting.article.exportExcelList;
            }
            if (actionFooter) {
                body.actionFooter = actionFooter;
                url = window.top.api.accounting.article.getActionOfList;
            }
            const header = await getHeader(url, JSON.stringify(body));
            await ajax({
                gridBuilder: loading ? builder : null,
                headers: header,
                url: url,
                data: body,
                success: function (result) {
                    data = result;
                }
            });
            return data;
        }
        async function refresh() {
            await loadGrid($("".grid"").attr(""id""));
        }
        async function openEditModal() {
            const builder = $("".grid"").gridBuilder();
            const rowIndex = builder.getActiveRowIndex();
            if (rowIndex < 0)
                return;

            const documentNumber = +builder.getCellValue(rowIndex, ""DocumentNumber"");
            if (!documentNumber)
                return;
            const username = builder.getCellValue(rowIndex, ""IssuerUsername"");
            const fiscalYear = builder.getCellValue(rowIndex, ""FiscalYear"");
            const articleCode = builder.getCellValue(rowIndex, ""Code"");
            const url = ""Accounting/InvoiceSave?CodeSanad="" + documentNumber + ""&UserName="" + username + ""&CodeSanadState=2"" + ""&p=report&SalMali="" + fiscalYear + ""&article="" + articleCode + ""&ghid=N_Web_Sanad_Hesab_Add"";
            await lockDocument(documentNumber);
            openInModal('', url, window.top.accountDocument, """", """", false);
        }
        async function lockDocument(code) {
            const url = window.top.api.common.documentLock.lock;
            const body = { systemName: 1, documentIdentity: code };
            // const header = await getHeader(url, JSON.stringify(body));
            await ajax({
                // headers: header,
                url: url,
                data: body,
                success: function (result) {

                }
            });
        }


        function rowChange(rowIndex) {
            if (rowIndex < 0)
                return;

            const builder = $("".grid"").gridBuilder();
            const subsidiaryAccountName = builder.getCellValue(rowIndex, ""SubsidiaryAccountName"");
            const detailAccountName = builder.getCellValue(rowIndex, ""DetailAccountName"");
            const costCenterAccountName = builder.getCellValue(rowIndex, ""CostCenterAccountName"");
            const projectAccountName = builder.getCellValue(rowIndex, ""ProjectAccountName"");
            const txt = subsidiaryAccountName + (detailAccountName ? ""/"" + detailAccountName : """") + (costCenterAccountName ? ""/"" + costCenterAccountName : """") + (projectAccountName ? ""/"" + projectAccountName : """");
            $(""#divDescription"").text(txt);
        }
        function getValues() {
            const values = getJsonValue();
            const types = [];
            values.CurrencyTypeCode = +values.CurrencyTypeCode === 0 ? null : values.CurrencyTypeCode;
            if (getQuery(""he"") === ""1"")
                types.push(4);
            if (getQuery(""hc"") === ""1"")
                types.push(3);
            if (getQuery(""hf"") === ""1"")
                types.push(2);
            if (getQuery(""hn"") === ""1"")
                types.push(1);
            return {
                ...values,
                IsFinalized: getQuery(""sabt"") === ""-1"" ? null : getQuery(""sabt"") === ""1"",
                Types: types,
                FromNumber: getQuery(""azno"") || null,
                ToNumber: getQuery(""tano"") || null,
                GroupAccountCode: getQuery(""gp"") || null,
                LedgerAccountCode: getQuery(""kl"") || null,
                SubsidiaryAccountCode: getQuery(""mn"") || null,
                DetailAccountCode: getQuery(""tfc"") || null,
                CostCenterAccountCode: getQuery(""hzc"") || null,
                ProjectAccountCode: getQuery(""prjc"") || null,
                IsSettled: +values.IsSettled === 0 ? null : +values.IsSettled === 1
            }
        }
        function openPrintModal() {            
            const values = getValues();
            const builder = $("".grid"").gridBuilder();
            const model = $("".grid:visible"").attr(""data-model"");
            const src = ""Report/Default?GrpName=ShowArtiklHs&CodeMoain="" + (values.SubsidiaryAccountCode || -1)
                + ""&SanadState="" + (values.States.includes(3) && !values.States.includes(2) ? '2' : (values.States.includes(2) && !values.States.includes(3) ? '1' : '0'))
                + ""&Project="" + (values.ProjectAccountCode || -1)
                + ""&MHazineh="" + (values.CostCenterAccountCode || -1)
                + ""&CodeTafsil="" + (values.DetailAccountCode || -1)
                + ""&AzDateM="" + values.FromDateLocal
                + ""&TaDateM="" + values.ToDateLocal
                + ""&AzSalMali="" + values.FromFiscalYear
                + ""&TaSalMali="" + values.ToFiscalYear
                + ""&CodeKol="" + (values.LedgerAccountCode || -1)
                + ""&CodeGroup="" + (values.GroupAccountCode || -1)
                + ""&CodeArz="" + (values.CurrencyTypeCode || -1)
                + ""&gridCriteria="" + encodeURIComponent(builder.getFilter()) + ""&sort="" + builder.getSortFields();
            openInModal('', src, window.top.accountingArticleReport, """", """", false, ""model="" + model );
        }
        function documentSaveCallBack() {
            refresh();
        }
    ");
            }
            );
            // Creates the MVC script tag helper for this tag and adds it to the execution context.
            // The runner will then invoke it. Helpers run in the order they were added, so this
            // one runs before the WebOptimizer helper.
            __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
            // Registration is required: a helper that is created but not added to the context
            // never runs and has no effect on the output.
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
            // Creates the WebOptimizer script helper, imported through the view imports, and
            // attaches it to the same tag. Both helpers share one context and one output object,
            // so either can change the attributes or content the other sees.
            __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
            // Adds the WebOptimizer helper second, so it processes the tag after the MVC helper.
            __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
            // Sets the MVC helper's Type property from a predefined attribute held in a field. The
            // value is cast to string because the attribute stores it as an object.
            __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Type = (string)__tagHelperAttribute_38.Value;
            // Also records that attribute on the execution context. This makes it part of the
            // attribute set the helpers read and the one written out with the rendered tag.
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_38);
            // Runs every registered helper against the context. The tag's output, including
            // attributes and any content changes, is settled only after this await finishes.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When no helper has replaced the content, the default content still has to be
            // produced. When a helper has already set it, running the child content again would
            // overwrite that result.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                // Runs the child content lambda from the Begin call, which writes the script text,
                // and stores the result as the tag's content.
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished tag, with its attributes, content and end tag, into the page
            // output.
            Write(__tagHelperExecutionContext.Output);
            // Closes the scope opened by Begin and sets the field to the enclosing context. The
            // field must be reassigned by another Begin before any later tag can use it.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Trailing blank lines are written after the script element, outside any tag-helper
            // scope.
            WriteLiteral("\r\n\r\n");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
