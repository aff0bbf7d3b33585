/*
 * Renders the page body pieces of the CashingCheque view: one method emits a grid columns tag, and
 * the other writes an inline script that runs a stepped page comparing factor records against
 * cheques. The script keeps two in-memory arrays, factorList and chequeList, which it loads from
 * the server once the first step validates. Each record's IsSelected flag decides whether it
 * appears in the unselected grid or the selected grid of its type. Moving rows only flips that
 * flag and redraws both grids, and a selected grid also refreshes a summary panel. The final step
 * totals both sides, works out amount-weighted durations and simple monthly interest, asks the
 * server to add those durations to the base dates, and shows how the cheques compare with the
 * factors in days and in amount.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

    // The two Sha256 attributes tie the class to the CashingCheque view and the shared
    // _ViewImports file, and the Identifier metadata names the view path. The class that follows
    // is a RazorPage<dynamic>, so its Model has no static type.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"262f87f81f59923994a54f124917c3f8b8cd48f5c8bc0ada57208960890c6347", @"/Views/Treasury/CashingCheque.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Treasury/CashingCheque.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed partial class Views_Treasury_CashingCheque : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        /// <summary>
        /// Writes a columns element handled by Utils.GridViewColumns. Its inner markup comes from
        /// the RenderGridColumnsContentAsync callback passed to Begin.
        /// </summary>
        private async global::System.Threading.Tasks.Task RenderGridColumnsAsync()
        {
            WriteLiteral("\r\n                        ");
            // Begin opens a tag helper scope and must be paired with the End call below. The
            // string argument identifies this tag instance to the scope manager.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("columns", TagMode.StartTagAndEndTag, "262f87f81f59923994a54f124917c3f8b8cd48f5c8bc0ada57208960890c6347122569", RenderGridColumnsContentAsync);
            // A new GridViewColumns instance is created on every render and added to the context,
            // so the runner applies it to this tag's output.
            __Utils_GridViewColumns = CreateTagHelper<global::Utils.GridViewColumns>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumns);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If GridViewColumns left the content untouched, SetOutputContentAsync fills it by
            // running the child-content callback, so the column markup is still written.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End pops the scope and restores the enclosing context. Without it, later tags would
            // run against this tag's context.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    ");
        }

        /// <summary>
        /// Emits the inline script as consecutive literals. Some splits fall inside an identifier,
        /// such as filter. The pieces are written back to back with nothing between them, so an
        /// edit only needs the joined text to stay valid JavaScript.
        /// </summary>
        private async global::System.Threading.Tasks.Task RenderCashingChequeScriptAsync()
        {
            // Declares page-level state that every script function shares: four grid builder
            // handles, the two record arrays, and baseDecimalCount, which is read from a hidden
            // field in the top window and used for all later rounding. The handles are bound on
            // document ready, so functions that use them must not run before then.
            WriteLiteral(@"
        var gridBuilderNoSelectCheque;
        var gridBuilderSelectCheque;
        var gridBuilderNoSelectFactor;
        var gridBuilderSelectFactor;
        var factorList = [];
        var chequeList = [];
        var baseDecimalCount = Number(window.top.$('#hfDecimalCount').val());
        $(document).ready(function () {
            gridBuilderNoSelectCheque = $(""#grdNoSelectCheque"").gridBuilder();
            gridBuilderSelectCheque = $(""#grdSelectCheque"").gridBuilder();
            gridBuilderNoSelectFactor = $(""#grdNoSelectFactor"").gridBuilder();
            gridBuilderSelectFactor = $(""#grdSelectFactor"").gridBuilder();");
            // Each export button calls loadGrid with exportExcel set, so the exported rows are the
            // same filtered subset the grid shows. loadGrid reads data-type from the grid element
            // ("0" picks factorList, any other value picks chequeList). It also reads data-select:
            // a non-empty value picks the IsSelected records, otherwise it takes the unselected
            // ones.
            WriteLiteral(@"

            gridBuilderNoSelectFactor.onExportClick(function () {
                loadGrid(""grdNoSelectFactor"", { exportExcel: true });
            });
            gridBuilderSelectFactor.onExportClick(function () {
                loadGrid(""grdSelectFactor"", { exportExcel: true });
            });
            gridBuilderNoSelectCheque.onExportClick(function () {
                loadGrid(""grdNoSelectCheque"", { exportExcel: true });
            });
            gridBuilderSelectCheque.onExportClick(function () {
                loadGrid(""grdSelectCheque"", { exportExcel: true });
            });
        });
        function loadGrid(gridId, objectParameter) {
            var isExportExcel = objectParameter && objectParameter.exportExcel ? true : false;
            var type = $(""#"" + gridId).attr(""data-type"");
            var selected = $(""#"" + gridId).attr(""data-select"");
            var gridBuilder = $(""#"" + gridId).gridBuilder();
            var data;
            if (selected)
                data = type === ""0"" ? factorList.fil");
            // When exporting, the grid's columns, captions and data-model go to exportExcel and
            // the grid itself is left alone. Otherwise the grid is reloaded, and for a selected
            // grid the summary is pushed into .container-factor-info or .container-cheque-info.
            // getFactorData starts from empty dates, zero amounts and Count set to the record
            // count, which is what an empty selection reports.
            WriteLiteral(@"ter(x => x.IsSelected) : chequeList.filter(x => x.IsSelected);
            else
                data = type === ""0"" ? factorList.filter(x => !x.IsSelected) : chequeList.filter(x => !x.IsSelected);

            if (isExportExcel)
                exportExcel(data, gridBuilder.getColumns(), gridBuilder.getColumnsCaption(), false, gridBuilder.container.attr(""data-model""));
            else {
                gridBuilder.loadData(data);
                if (selected && data) {
                    var model = type === ""0"" ? getFactorData(data) : getChequeData(data);
                    setJsonValue(model, "".container-"" + (type === ""0"" ? ""factor"" : ""cheque"") + ""-info"");
                }
            }
        }
        function getFactorData(data) {
            var result = { MinDate: """", MaxDate: """", MaxAmount: 0, MinAmount: 0, SumAmount: 0, Count: data.length };
            if (data.length > 0) {
   ");
            // Dates are compared on FactorDate, but the value shown is FactorDateLocal. On ties
            // both reduces keep the later element. For NetPrice values 100, 300 and 50, the
            // summary is SumAmount 450, MaxAmount 300 and MinAmount 50. getChequeData follows the
            // same pattern on ChequeDate and Amount, and reports ChequeDate itself.
            WriteLiteral(@"             result.MaxDate = data.reduce((a, b) => a.FactorDate > b.FactorDate ? a : b).FactorDateLocal;
                result.MinDate = data.reduce((a, b) => a.FactorDate < b.FactorDate ? a : b).FactorDateLocal;
                result.SumAmount = data.map(item => item.NetPrice).reduce((prev, next) => prev + next);
                result.MaxAmount = Math.max(...data.map(o => o.NetPrice));
                result.MinAmount = Math.min(...data.map(o => o.NetPrice));
            }
            return result;
        }
        function getChequeData(data) {
            var result = { MinDate: """", MaxDate: """", MaxAmount: 0, MinAmount: 0, SumAmount: 0, Count: data.length };
            if (data.length > 0) {
                result.MaxDate = data.reduce((a, b) => a.ChequeDate > b.ChequeDate ? a : b).ChequeDate;
                result.MinDate = data.reduce((a, b) => a.ChequeDate < b.ChequeDate ? a : b).ChequeDate;
                result.SumAmount = data.map(item => item.Amount).reduce((prev, next) => prev + ");
            // Both loaders read the customer lookup and send null when nothing is chosen. Both
            // also read the same chequeRadio choice: a value of "-1" becomes isOut for factors
            // here and isChequeIn for cheques next. Each successful request replaces its whole
            // array, so IsSelected flags set earlier are lost when step 2 is entered again.
            WriteLiteral(@"next);
                result.MaxAmount = Math.max(...data.map(o => o.Amount));
                result.MinAmount = Math.min(...data.map(o => o.Amount));
            }
            return result;
        }
        
        async function getFactorFinancialList() {
            var customerCode = $(""#cboCustomer"").lookupBuilder().getSelectedValue() || null;
            var isOut = $('input[name=""chequeRadio""]:checked').val() === ""-1"";
            await ajax({
                url: ""SaleApi/GetFactorFinancialList"",
                data: { customerCode: customerCode, isOut: isOut, baseDateLocal: $(""#txtFactorDate"").val() },
                success: function (result) {
                    factorList = result;
                }
            });
        }
        async function getChequeFactorList() {
            var customerCode = $(""#cboCustomer"").lookupBuilder().getSelectedValue() || null;
            var isChequeIn = $('input[name=""chequeRadio""]:checked').val() === ""-1"";
            await ajax({
                url: ""TreasuryApi/GetChequ");
            // addRemoveSingle takes data-type from the button container. It moves the checked
            // rows, or the active row when none are checked. With state true it reads from the
            // unselected grid and marks records selected; with false it reads from the selected
            // grid and clears them. Factors are keyed by FactorSerial.
            WriteLiteral(@"eFactorList"",
                data: { customerCode: customerCode, isChequeIn: isChequeIn, baseDateLocal: $(""#txtChequeDate"").val() },
                success: function (result) {
                    chequeList = result;
                }
            });
        }
        function addRemoveSingle(sender, state) {
            var type = $(sender).closest("".container-button"").attr(""data-type"");
            var selectedList = [];
            var gridBuilder;
            if (type === ""0"") {
                gridBuilder = state ? gridBuilderNoSelectFactor : gridBuilderSelectFactor;
                selectedList = gridBuilder.getSelectedRowsCellValue(""FactorSerial"");
                if (selectedList.length === 0) {
                    var factorSerial = gridBuilder.getActiveRowCellValue(""FactorSerial"");
                    if (factorSerial) {
                        selectedList.push(factorSerial);
                    }
                }
            }
            else {");
            // Cheques are keyed by TrsArticleCode. addRemoveSelected converts each key with
            // Number() because the record fields are compared with ===, so a string key would
            // never match. After flipping the flags, it clears row selection in both grids of that
            // type with setUnselected(-1) and reloads both grids, which also refreshes the
            // summary.
            WriteLiteral(@"
                gridBuilder = state ? gridBuilderNoSelectCheque : gridBuilderSelectCheque;
                selectedList = gridBuilder.getSelectedRowsCellValue(""TrsArticleCode"");
                if (selectedList.length === 0) {
                    var trsArticleCode = gridBuilder.getActiveRowCellValue(""TrsArticleCode"");
                    if (trsArticleCode) {
                        selectedList.push(trsArticleCode);
                    }
                }
            }
            addRemoveSelected(selectedList, state, type);
        }
        function addRemoveSelected(selectedList, state, type) {
            if (type === ""0"") {
                for (var i = 0; i < selectedList.length; i++) {
                    var item = factorList.find(x => x.FactorSerial === Number(selectedList[i]));
                    item[""IsSelected""] = state;
                }
                gridBuilderNoSelectFactor.setUnselected(-1);
                gridBuilderSelectFactor.setUnselected(-1);

                loadGrid(""grdNoSelectFactor"");
                loadGrid(""grdSelectFactor"");
            }");
            // addRemoveAll first selects every row of the source grid with setSelected(-1) and
            // then reads the keys back, so it moves all rows through the same path as a multi-row
            // move.
            WriteLiteral(@"
            else {
                for (var i = 0; i < selectedList.length; i++) {
                    var item = chequeList.find(x => x.TrsArticleCode === Number(selectedList[i]));
                    item[""IsSelected""] = state;
                }
                gridBuilderNoSelectCheque.setUnselected(-1);
                gridBuilderSelectCheque.setUnselected(-1);

                loadGrid(""grdNoSelectCheque"");
                loadGrid(""grdSelectCheque"");
            }
        }
        function addRemoveAll(sender, state) {
            var type = $(sender).closest("".container-button"").attr(""data-type"");
            var gridBuilder;
            var selectedList = [];
            if (type === ""0"") {
                gridBuilder = state ? gridBuilderNoSelectFactor : gridBuilderSelectFactor;
                gridBuilder.setSelected(-1);
                selectedList = gridBuilder.getSelectedRowsCellValue('FactorSerial');
            }
            else {
                gridBuilder = state ? gridBuilderNoSelectCheque : gridBuilderSelectCheque;
                gridBuilder.setSelected(-1);
        ");
            // setFinalInfo works only from the selected records. Interest per record is amount ×
            // (DateDiff / 30) × (rate / 100), with DateDiff and each product rounded to
            // baseDecimalCount; for example, NetPrice 1,000,000, DateDiff 45 and rate 2 give
            // 30,000. Duration is the amount-weighted mean of DateDiff: 100 at 10 days and 300 at
            // 30 days give 10,000 / 400 = 25.
            WriteLiteral(@"        selectedList = gridBuilder.getSelectedRowsCellValue('TrsArticleCode');
            }
            addRemoveSelected(selectedList, state, type);
        }
        async function setFinalInfo() {
            var interest = +$(""#txtMonthlyInterest"").val();
            var factorData = factorList.filter(x => x.IsSelected);
            var chequeData = chequeList.filter(x => x.IsSelected);
            var factorDetails = getFactorData(factorData);
            var chequeDetails = getChequeData(chequeData);
            var sum = 0;
            var sumTotal = 0;
            factorData.forEach(function (item) {
                sum += +(item.NetPrice * (+(item.DateDiff).toFixed(baseDecimalCount) / 30) * (interest / 100)).toFixed(baseDecimalCount);
                sumTotal += item.NetPrice * item.DateDiff;
            });
            var factorDuration = factorDetails.SumAmount > 0 ? Math.abs((sumTotal / factorDetails.SumAmount)).toFixed(baseDecimalCount) : ""0"";
            var factorInterest = sum;
            sumTotal = 0;
            sum ");
            // sum and sumTotal are reset before the cheque pass so the cheque figures do not
            // include factor totals. When a side's total is 0, its duration is the string "0". The
            // two addDays calls run one after the other, each awaiting the server's date for its
            // base date moved by that duration.
            WriteLiteral(@"= 0;

            chequeData.forEach(function (item) {
                sum += +(item.Amount * (+(item.DateDiff).toFixed(baseDecimalCount) / 30) * (interest / 100)).toFixed(baseDecimalCount);
                sumTotal += item.Amount * item.DateDiff;
            });
            var chequeDuration = chequeDetails.SumAmount > 0 ? Math.abs((sumTotal / chequeDetails.SumAmount)).toFixed(baseDecimalCount) : ""0"";
            var chequeInterest = sum;
            var factorRasDate = await addDays($(""#txtFactorDate"").val(), factorDuration);
            var chequeRasDate = await addDays($(""#txtChequeDate"").val(), chequeDuration);
            var model = {
                FactorCount: factorDetails.Count,
                ChequeCount: chequeDetails.Count,
                BaseFactorDate: $(""#txtFactorDate"").val(),
                BaseChequeDate: $(""#txtChequeDate"").val(),
                FactorDuration: factorDuration,
                ChequeDuration: chequeDuration,
                FactorSum: fact");
            // dateDiff is the cheque duration minus the factor duration. For example, 40 and 25
            // give 15, shown with the top window's later text; a negative value uses sooner and 0
            // uses isEqual. amountDiff works the same way on the two sums, using moreThan and
            // lessThan, formatted by numberWithCommas and followed by the base currency name.
            WriteLiteral(@"orDetails.SumAmount,
                ChequeSum: chequeDetails.SumAmount,
                InterestPercent: interest + ""%"",
                CustomerName: $(""#cboCustomer"").lookupBuilder().getSelectedText(),
                FactorInterest: factorInterest,
                ChequeInterest: chequeInterest,
                FactorSumInterest: factorInterest + factorDetails.SumAmount,
                ChequeSumInterest: chequeInterest + chequeDetails.SumAmount,
                ChequeDate: chequeRasDate,
                FactorDate: factorRasDate
            };
            var baseCurrencyName = window.top.$('#hfBaseCurrencyName').val();
            var dateDiff = Number(chequeDuration) - Number(factorDuration);
            var dateDiffTxt = dateDiff === 0 ? window.top.isEqual : (Math.abs(dateDiff) + "" "" + window.top.day + "" "" + (dateDiff > 0 ? window.top.later : window.top.sooner));
            var amountDiff = chequeDetails.SumAmount - factorDetails.SumAmount;
            var amountDiffTxt = amountDiff === 0 ? window");
            // The model fills #divFinalInfo through setJsonValue. The interest label joins fixed
            // text with the rate, the absolute day gap and the absolute gap between cheque and
            // factor interest, choosing between two words by the sign of dateDiff. addDays returns
            // whatever the success callback stored, read after the awaited request.
            WriteLiteral(@".top.isEqual : (numberWithCommas(Math.abs(amountDiff)) + "" "" + baseCurrencyName + "" "" + (amountDiff > 0 ? window.top.moreThan : window.top.lessThan));
            setJsonValue(model, ""#divFinalInfo"");
            $(""#lblRas"").text(dateDiffTxt);
            $(""#lblAmount"").text(amountDiffTxt);

            var chequeInterestDiff = chequeInterest - factorInterest;
            $(""#lblInterestType"").text(""بهره "" + (dateDiff > 0 ? ""تاخیر "" : ""تعجیل "") + ""چک ها با بهره "" + interest + ""%"" + ""مبلغ فاکتورها، برای "" + Math.abs(dateDiff) + "" روز "" + (dateDiff > 0 ? ""تاخیر"" : ""تعجیل"") + "" در راس معادل "" + numberWithCommas(Math.abs(chequeInterestDiff)) + "" "" + baseCurrencyName + "" است "");
        }

        async function addDays(dateLocal, days) {
            var newDate;
            await ajax({
                url: ""Treasury/AddDays"",
                data: { dateLocal: dateLocal, days: days },
                success: function (result) {
    ");
            // On a .go-step click toward step2, only the accept button triggers the checks. An
            // empty string from checkValidation means valid: the two lists then load in order, all
            // four grids are drawn from them, and only then is step2 shown. Any other text is
            // shown in a message modal instead.
            WriteLiteral(@"                newDate = result;
                }
            });
            return newDate;
        }



        $("".go-step"").on(""click"", async function (e) {
            var level = $(this).attr(""data-target"");
            if (level == ""step2"" && $(e.target).hasClass(""button-accept"")) {
                var exceptionText = checkValidation('');
                if (exceptionText === '') {
                    await getFactorFinancialList();
                    await getChequeFactorList();
                    loadGrid(""grdNoSelectFactor"");
                    loadGrid(""grdNoSelectCheque"");
                    loadGrid(""grdSelectFactor"");
                    loadGrid(""grdSelectCheque"");
                    showNextStep(""step2"");
                }
                else {
                    showMsgModal(0, exceptionText);
                }
            }
            else if (level == ""step4"") {
                setFinalInfo();
              ");
            // For step4, setFinalInfo is not awaited, so the step appears at once and its values
            // fill in after the AddDays requests return. showNextStep hides every .div-step and
            // shows the one whose id matches. getCorrespondentItems sets isAudience to false after
            // spreading params, so that value wins over any passed one. It gets headers from
            // getHeader over the url and JSON body, and returns result.Data passed through
            // addRecordCount. getEventLookupCombo binds that data to the combo with isActive true
            // and the code as a string.
            WriteLiteral("  showNextStep(level);\r\n            }\r\n            else\r\n                showNextStep(level);\r\n        });\r\n\r\n        function showNextStep(step) {\r\n            $(\".div-step\").hide();\r\n            $(\"#\" + step).show();\r\n        }\r\n\r\n\r\n\r\n        \r\n\r\n        async function getEventLookupCombo($combo, search, code) {\r\n            code = code?.toString();\r\n            const data = await getCorrespondentItems(search, code, {isActive: true });\r\n            $combo.lookupBuilder().bindData(data);\r\n        }\r\n        async function getCorrespondentItems(search, selectedCode, params) {\r\n            let data;\r\n            const url = window.top.api.general.correspondent.getItems;\r\n            const body = { search, selectedCode, ...params,isAudience:false };\r\n            const header = await getHeader(url, JSON.stringify(body));\r\n            await ajax({\r\n                headers: header,\r\n                url: url,\r\n                data: body,\r\n                success: function (result) {\r\n                    data = addRecordCount(result.Data);\r\n                }\r\n            });\r\n            return data;\r\n        }\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n    ");
        }
    }
}
#pragma warning restore 1591
