/*
 * Renders the accounting turnover report page as one script element whose JavaScript drives a grid
 * of accounting articles. ExecuteAsync writes that element through two script tag helpers. In the
 * browser the script reads criteria from the form and the query string, posts them to list or
 * turnover endpoints, loads the grid and fills a debit/credit summary. A shared isFormLoaded flag
 * keeps the date, year and currency handlers from refreshing until initial() has finished. Export,
 * footer actions, edit and print all reuse the same criteria builder, getValues.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #nullable restore
#line 1 "E:\MyProjects\AccountingTMS\Modules\Gheyas\src\RENNOTIA.Gheyas.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 2 "E:\MyProjects\AccountingTMS\Modules\Gheyas\src\RENNOTIA.Gheyas.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI.Models;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 3 "E:\MyProjects\AccountingTMS\Modules\Gheyas\src\RENNOTIA.Gheyas.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI.Controllers;

#line default
#line hidden
    #nullable disable
    #nullable restore
#line 4 "E:\MyProjects\AccountingTMS\Modules\Gheyas\src\RENNOTIA.Gheyas.UI\Views\_ViewImports.cshtml"
using RENNOTIA.Valtelix.UI.Constants;

#line default
#line hidden
    #nullable disable
    // Each checksum attribute pairs a SHA-256 hash with a view source path, one for the page and
    // one for its imports file, and the Identifier metadata ties this class to the page path.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f", @"/Views/Accounting/ReportTurnover.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Accounting/ReportTurnover.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed partial class Views_Accounting_ReportTurnover : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<RENNOTIA.Valtelix.UI.Models.AccountingReportTurnover>
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the output in order: a line break, the script element produced by the tag
        /// helpers, then two trailing line breaks. The page model type is AccountingReportTurnover,
        /// but the body never reads Model, so all report data is fetched by the browser script at
        /// run time.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n    ");
            // Opens a tag helper scope for a script element with start and end tags. The lambda
            // supplies its body and runs only when that content is requested, either by a helper
            // or by SetOutputContentAsync below.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "dbc003b4dd86d330f9a030c52fb7086c45dfc53c052ae985251c2cde4fb7213f111260", async() => {
                // isTurnover is true only when query parameter ismod equals "1", and it switches
                // loadGrid to the turnover endpoints. The currency and fiscal-year lists are
                // parsed from hidden fields, so those fields must hold valid JSON or JSON.parse
                // throws before any handler is bound. getEventLookupCombo fills only the combo
                // with id cboDocumentState, with codes 2 and 3.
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
                const value = +$(""#cboFromYear"").lookupBu");
                // Picking a fiscal year copies that year's FromDateLocal or ToDateLocal into the
                // matching date box. The unary plus makes the selected value a number because find
                // compares it to Code with strict equality, and an unknown code returns with the
                // date unchanged. Setting a value with jQuery val() raises no change event, so
                // each year handler calls refresh itself.
                WriteLiteral(@"ilder().getSelectedValue();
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
                const currency = +$(""#cboCurrencyType"").lookupBuilder(");
                // After the reload, the currency debit/credit area divArz is shown only for a code
                // above zero that differs from the base currency in the top window. For example,
                // with base 1, selecting 5 shows it and appends the currency name to both labels,
                // while 0 or 1 hides it. initial() runs only after all handlers are bound.
                WriteLiteral(@").getSelectedValue();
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
                $("".grid"").f");
                // In turnover mode the grid's filter icon is hidden. Because isFormLoaded is set
                // only after the document-type selection is awaited, that selection triggers no
                // refresh, and the explicit refresh performs the single first load. getSum asks
                // for sums through getArticles with loading false, so the request goes to the list
                // footer-action endpoint even in turnover mode.
                WriteLiteral(@"ind("".ico-filter"").hide();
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
                CurrencyDebit: numberWithCommas(data");
                // A net balance goes to one side only: a positive value fills DebitBalance, a
                // negative one fills CreditBalance with its absolute value, and the other side
                // shows 0. For example, Debit 500 and Credit 800 give a balance of -300, so
                // DebitBalance is 0 and CreditBalance is 300. Currency balances are rounded to the
                // chosen currency's DecimalCount, which stays 0 when no currency is selected.
                WriteLiteral(@".Data.CurrencyDebit),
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
               ");
                // Export hands the response to downloadExcel and stops. A footer action returns
                // the raw data without touching the grid. Otherwise the rows get record counts,
                // are loaded into the grid and the summary is recomputed, so each plain refresh
                // costs two requests. getArticlesTurnover sends only the form criteria and
                // switches the URL for export, adding the grid columns, or for footer actions.
                WriteLiteral(@" downloadExcel(data.Data);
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
                ");
                // The header is built from the final URL and the serialized body, so it must come
                // after every change to either of them. The success callback stores the result in
                // a local that is returned once ajax is awaited. getArticles adds the grid's
                // filter, sort, current page number and loadPreviousBalance to the criteria, none
                // of which the turnover request sends.
                WriteLiteral(@"gridBuilder: builder,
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
                loadPreviousBalance: true
            };
            if (isExportExcel) {
                body.columns = builder.getColumns();
                url = window.top.api.accounting.article.exportExcelList;
            }
            if (actionFooter) {
                bod");
                // As in the turnover request, the footer-action URL wins when export and
                // actionFooter are both set because it is assigned last. The grid builder is
                // passed to ajax only when loading is true. refresh reloads using the grid
                // element's id. openEditModal needs an active row with a nonzero DocumentNumber
                // and otherwise returns without doing anything.
                WriteLiteral(@"y.actionFooter = actionFooter;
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
            const username = builder.getCellV");
                // The edit URL carries the row's document number, issuer, fiscal year and article
                // code. The document is locked before the modal opens, and the lock response is
                // ignored. The lock request sends a fixed systemName of 1 and no custom header.
                WriteLiteral(@"alue(rowIndex, ""IssuerUsername"");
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


    ");
                // rowChange shows the selected row's account path: the subsidiary name, then
                // detail, cost-center and project names joined with slashes, each only when it is
                // non-empty. For example, A, empty, C, empty gives "A/C". getValues reads the form
                // and turns a currency code of 0 into null.
                WriteLiteral(@"    function rowChange(rowIndex) {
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
     ");
                // Query flags map to types in a fixed order, he to 4, hc to 3, hf to 2 and hn to
                // 1, so he=1&hn=1 gives [4,1]. sabt is tri-state: -1 gives null, 1 gives true, and
                // any other value, including a missing one, gives false. Empty codes become null
                // through ||. IsSettled 0 gives null, 1 gives true and any other value gives
                // false.
                WriteLiteral(@"       if (getQuery(""he"") === ""1"")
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
");
                // openPrintModal builds the report URL from the same criteria and sends -1 for
                // each missing account or currency code. SanadState comes from values.States: only
                // 3 gives '2', only 2 gives '1', and both or neither gives '0'.
                WriteLiteral(@"            }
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
           ");
                // The grid's current filter and sort strings are appended, and the visible grid's
                // data-model is passed separately. documentSaveCallBack simply reloads the grid.
                WriteLiteral(@"     + ""&CodeGroup="" + (values.GroupAccountCode || -1)
                + ""&CodeArz="" + (values.CurrencyTypeCode || -1)
                + ""&gridCriteria="" + builder.getFilter() + ""&sort="" + builder.getSortFields();
            openInModal('', src, window.top.accountingArticleReport, """", """", false, ""model="" + model );
        }
        function documentSaveCallBack() {
            refresh();
        }
    ");
            }
            );
            // Two script tag helpers, the MVC one and the WebOptimizer one, are attached to the
            // same element and run together.
            __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
            __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
            __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
            // Only the MVC helper's Type property is set, from a shared attribute that is also
            // recorded on the element.
            __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Type = (string)__tagHelperAttribute_38.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_38);
            // Running the helpers may replace the element's content.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When no helper has changed the content, the script body lambda runs now to supply
            // it.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished element, then ends the scope so the previous execution context
            // is restored.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n\r\n");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
