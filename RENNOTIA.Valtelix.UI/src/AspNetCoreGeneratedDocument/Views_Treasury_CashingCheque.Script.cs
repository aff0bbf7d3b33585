/*
 * Emits the client-side script of a step-by-step page that matches factors against cheques, and
 * renders the columns block of one of its grids. WriteScriptAsync writes a single JavaScript
 * literal. Moving to step2 validates, fetches the factor and cheque lists and fills four grids.
 * Buttons then move records between the unselected and selected grid of each kind. Moving to step4
 * computes counts, sums, weighted durations, interest and due dates for both selections and writes
 * them into a summary panel. RenderColumnsAsync runs the GridViewColumns tag helper around a
 * content callback.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Razor;
#nullable restore
using Utils;
#nullable disable
#nullable restore
using RENNOTIA.Shared.Common.Extensions;
#nullable disable
    internal sealed partial class Views_Treasury_CashingCheque : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The script keeps one array per kind: factorList (data-type "0") and chequeList (any
        /// other data-type). Every grid is a filtered view of one of them. A grid with a
        /// data-select attribute shows records whose IsSelected is truthy, and its partner shows
        /// the rest. addRemoveSingle and addRemoveAll gather keys (FactorSerial or TrsArticleCode)
        /// from the source grid, falling back to the active row when nothing is checked.
        /// addRemoveSelected sets IsSelected on the record whose key equals Number(key), clears the
        /// checks in both grids and reloads both. Entering step2 again replaces both arrays,
        /// dropping earlier selections.
        /// </summary>
        private async global::System.Threading.Tasks.Task WriteScriptAsync()
        {
            // In setFinalInfo, each record's interest is amount × (DateDiff / 30) × (percent /
            // 100), rounded to baseDecimalCount places. The duration is the amount-weighted mean
            // DateDiff. With 2 percent, two places and factors of 1000 at 30 days and 3000 at 60
            // days, interest is 20 + 120 = 140 and duration is (30000 + 180000) / 4000 = 52.50.
            // Durations are toFixed strings, or "0" when the sum is not positive, and each is sent
            // to Treasury/AddDays for a due date. The step4 click does not await setFinalInfo, so
            // the step shows before the summary fills.
            WriteLiteral("\r\n        var gridBuilderNoSelectCheque;\r\n        var gridBuilderSelectCheque;\r\n        var g" +
                "ridBuilderNoSelectFactor;\r\n        var gridBuilderSelectFactor;\r\n        var factorLis" +
                "t = [];\r\n        var chequeList = [];\r\n        var baseDecimalCount = Number(window." +
                "top.$(\'#hfDecimalCount\').val());\r\n        $(document).ready(function () {\r\n           " +
                " gridBuilderNoSelectCheque = $(\"#grdNoSelectCheque\").gridBuilder();\r\n            gridB" +
                "uilderSelectCheque = $(\"#grdSelectCheque\").gridBuilder();\r\n            gridBuilderNo" +
                "SelectFactor = $(\"#grdNoSelectFactor\").gridBuilder();\r\n            gridBuilderSelectF" +
                "actor = $(\"#grdSelectFactor\").gridBuilder();\r\n\r\n            gridBuilderNoSelectFactor." +
                "onExportClick(function () {\r\n                loadGrid(\"grdNoSelectFactor\", { exportExce" +
                "l: true });\r\n            });\r\n            gridBuilderSelectFactor.onExportClick(fun" +
                "ction () {\r\n                loadGrid(\"grdSelectFactor\", { exportExcel: true });\r\n     " +
                "       });\r\n            gridBuilderNoSelectCheque.onExportClick(function () {\r\n      " +
                "          loadGrid(\"grdNoSelectCheque\", { exportExcel: true });\r\n            });\r\n     " +
                "       gridBuilderSelectCheque.onExportClick(function () {\r\n                loadGrid" +
                "(\"grdSelectCheque\", { exportExcel: true });\r\n            });\r\n        });\r\n        " +
                "function loadGrid(gridId, objectParameter) {\r\n            var isExportExcel = objectP" +
                "arameter && objectParameter.exportExcel ? true : false;\r\n            var type = $(\"#" +
                "\" + gridId).attr(\"data-type\");\r\n            var selected = $(\"#\" + gridId).attr(\"da" +
                "ta-select\");\r\n            var gridBuilder = $(\"#\" + gridId).gridBuilder();\r\n         " +
                "   var data;\r\n            if (selected)\r\n                data = type === \"0\" ? factor" +
                "List.filter(x => x.IsSelected) : chequeList.filter(x => x.IsSelected);\r\n            els" +
                "e\r\n                data = type === \"0\" ? factorList.filter(x => !x.IsSelected) : cheq" +
                "ueList.filter(x => !x.IsSelected);\r\n\r\n            if (isExportExcel)\r\n                ex" +
                "portExcel(data, gridBuilder.getColumns(), gridBuilder.getColumnsCaption(), false, grid" +
                "Builder.container.attr(\"data-model\"));\r\n            else {\r\n                gridBuild" +
                "er.loadData(data);\r\n                if (selected && data) {\r\n                    var mo" +
                "del = type === \"0\" ? getFactorData(data) : getChequeData(data);\r\n                    " +
                "setJsonValue(model, \".container-\" + (type === \"0\" ? \"factor\" : \"cheque\") + \"-info\");\r\n   " +
                "             }\r\n            }\r\n        }\r\n        function getFactorData(data) {\r\n    " +
                "        var result = { MinDate: \"\", MaxDate: \"\", MaxAmount: 0, MinAmount: 0, SumAmount: " +
                "0, Count: data.length };\r\n            if (data.length > 0) {\r\n                result." +
                "MaxDate = data.reduce((a, b) => a.FactorDate > b.FactorDate ? a : b).FactorDateLocal;\r\n " +
                "               result.MinDate = data.reduce((a, b) => a.FactorDate < b.FactorDate ? a " +
                ": b).FactorDateLocal;\r\n                result.SumAmount = data.map(item => item.NetPrice" +
                ").reduce((prev, next) => prev + next);\r\n                result.MaxAmount = Math.max(...d" +
                "ata.map(o => o.NetPrice));\r\n                result.MinAmount = Math.min(...data.map(o " +
                "=> o.NetPrice));\r\n            }\r\n            return result;\r\n        }\r\n        func" +
                "tion getChequeData(data) {\r\n            var result = { MinDate: \"\", MaxDate: \"\", MaxAm" +
                "ount: 0, MinAmount: 0, SumAmount: 0, Count: data.length };\r\n            if (data.leng" +
                "th > 0) {\r\n                result.MaxDate = data.reduce((a, b) => a.ChequeDate > b.Chequ" +
                "eDate ? a : b).ChequeDate;\r\n                result.MinDate = data.reduce((a, b) => a.Che" +
                "queDate < b.ChequeDate ? a : b).ChequeDate;\r\n                result.SumAmount = data.m" +
                "ap(item => item.Amount).reduce((prev, next) => prev + next);\r\n                result.Ma" +
                "xAmount = Math.max(...data.map(o => o.Amount));\r\n                result.MinAmount = Ma" +
                "th.min(...data.map(o => o.Amount));\r\n            }\r\n            return result;\r\n      " +
                "  }\r\n        \r\n        async function getFactorFinancialList() {\r\n            var c" +
                "ustomerCode = $(\"#cboCustomer\").lookupBuilder().getSelectedValue() || null;\r\n           " +
                " var isOut = $(\'input[name=\"chequeRadio\"]:checked\').val() === \"-1\";\r\n            await ajax(" +
                "{\r\n                url: \"SaleApi/GetFactorFinancialList\",\r\n                data: { cu" +
                "stomerCode: customerCode, isOut: isOut, baseDateLocal: $(\"#txtFactorDate\").val() },\r\n  " +
                "              success: function (result) {\r\n                    factorList = result;\r\n " +
                "               }\r\n            });\r\n        }\r\n        async function getChequeFactorL" +
                "ist() {\r\n            var customerCode = $(\"#cboCustomer\").lookupBuilder().getSelectedV" +
                "alue() || null;\r\n            var isChequeIn = $(\'input[name=\"chequeRadio\"]:checked\').va" +
                "l() === \"-1\";\r\n            await ajax({\r\n                url: \"TreasuryApi/GetChequeFac" +
                "torList\",\r\n                data: { customerCode: customerCode, isChequeIn: isChequeIn" +
                ", baseDateLocal: $(\"#txtChequeDate\").val() },\r\n                success: function (resul" +
                "t) {\r\n                    chequeList = result;\r\n                }\r\n            });\r\n    " +
                "    }\r\n        function addRemoveSingle(sender, state) {\r\n            var type = $(" +
                "sender).closest(\".container-button\").attr(\"data-type\");\r\n            var selectedLis" +
                "t = [];\r\n            var gridBuilder;\r\n            if (type === \"0\") {\r\n                " +
                "gridBuilder = state ? gridBuilderNoSelectFactor : gridBuilderSelectFactor;\r\n           " +
                "     selectedList = gridBuilder.getSelectedRowsCellValue(\"FactorSerial\");\r\n            " +
                "    if (selectedList.length === 0) {\r\n                    var factorSerial = gridBuild" +
                "er.getActiveRowCellValue(\"FactorSerial\");\r\n                    if (factorSerial) {\r\n  " +
                "                      selectedList.push(factorSerial);\r\n                    }\r\n        " +
                "        }\r\n            }\r\n            else {\r\n                gridBuilder = state ?" +
                " gridBuilderNoSelectCheque : gridBuilderSelectCheque;\r\n                selectedList = gr" +
                "idBuilder.getSelectedRowsCellValue(\"TrsArticleCode\");\r\n                if (selectedList." +
                "length === 0) {\r\n                    var trsArticleCode = gridBuilder.getActiveRowCell" +
                "Value(\"TrsArticleCode\");\r\n                    if (trsArticleCode) {\r\n               " +
                "         selectedList.push(trsArticleCode);\r\n                    }\r\n                }" +
                "\r\n            }\r\n            addRemoveSelected(selectedList, state, type);\r\n        }" +
                "\r\n        function addRemoveSelected(selectedList, state, type) {\r\n            if (t" +
                "ype === \"0\") {\r\n                for (var i = 0; i < selectedList.length; i++) {\r\n     " +
                "               var item = factorList.find(x => x.FactorSerial === Number(selectedList[" +
                "i]));\r\n                    item[\"IsSelected\"] = state;\r\n                }\r\n         " +
                "       gridBuilderNoSelectFactor.setUnselected(-1);\r\n                gridBuilderSelectF" +
                "actor.setUnselected(-1);\r\n\r\n                loadGrid(\"grdNoSelectFactor\");\r\n            " +
                "    loadGrid(\"grdSelectFactor\");\r\n            }\r\n            else {\r\n                fo" +
                "r (var i = 0; i < selectedList.length; i++) {\r\n                    var item = chequeLis" +
                "t.find(x => x.TrsArticleCode === Number(selectedList[i]));\r\n                    item[\"IsSelec" +
                "ted\"] = state;\r\n                }\r\n                gridBuilderNoSelectCheque.setUnselec" +
                "ted(-1);\r\n                gridBuilderSelectCheque.setUnselected(-1);\r\n\r\n              " +
                "  loadGrid(\"grdNoSelectCheque\");\r\n                loadGrid(\"grdSelectCheque\");\r\n       " +
                "     }\r\n        }\r\n        function addRemoveAll(sender, state) {\r\n            var " +
                "type = $(sender).closest(\".container-button\").attr(\"data-type\");\r\n            var grid" +
                "Builder;\r\n            var selectedList = [];\r\n            if (type === \"0\") {\r\n          " +
                "      gridBuilder = state ? gridBuilderNoSelectFactor : gridBuilderSelectFactor;\r\n       " +
                "         gridBuilder.setSelected(-1);\r\n                selectedList = gridBuilder.getSel" +
                "ectedRowsCellValue(\'FactorSerial\');\r\n            }\r\n            else {\r\n             " +
                "   gridBuilder = state ? gridBuilderNoSelectCheque : gridBuilderSelectCheque;\r\n          " +
                "      gridBuilder.setSelected(-1);\r\n                selectedList = gridBuilder.getSelec" +
                "tedRowsCellValue(\'TrsArticleCode\');\r\n            }\r\n            addRemoveSelected(sele" +
                "ctedList, state, type);\r\n        }\r\n        async function setFinalInfo() {\r\n        " +
                "    var interest = +$(\"#txtMonthlyInterest\").val();\r\n            var factorData = fac" +
                "torList.filter(x => x.IsSelected);\r\n            var chequeData = chequeList.filter(x =>" +
                " x.IsSelected);\r\n            var factorDetails = getFactorData(factorData);\r\n          " +
                "  var chequeDetails = getChequeData(chequeData);\r\n            var sum = 0;\r\n         " +
                "   var sumTotal = 0;\r\n            factorData.forEach(function (item) {\r\n               " +
                " sum += +(item.NetPrice * (+(item.DateDiff).toFixed(baseDecimalCount) / 30) * (interest" +
                " / 100)).toFixed(baseDecimalCount);\r\n                sumTotal += item.NetPrice * item.D" +
                "ateDiff;\r\n            });\r\n            var factorDuration = factorDetails.SumAmount > " +
                "0 ? Math.abs((sumTotal / factorDetails.SumAmount)).toFixed(baseDecimalCount) : \"0\";\r\n   " +
                "         var factorInterest = sum;\r\n            sumTotal = 0;\r\n            sum = 0;\r" +
                "\n\r\n            chequeData.forEach(function (item) {\r\n                sum += +(item.Amo" +
                "unt * (+(item.DateDiff).toFixed(baseDecimalCount) / 30) * (interest / 100)).toFixed(base" +
                "DecimalCount);\r\n                sumTotal += item.Amount * item.DateDiff;\r\n            })" +
                ";\r\n            var chequeDuration = chequeDetails.SumAmount > 0 ? Math.abs((sumTotal /" +
                " chequeDetails.SumAmount)).toFixed(baseDecimalCount) : \"0\";\r\n            var chequeInte" +
                "rest = sum;\r\n            var factorRasDate = await addDays($(\"#txtFactorDate\").val(), f" +
                "actorDuration);\r\n            var chequeRasDate = await addDays($(\"#txtChequeDate\").val()" +
                ", chequeDuration);\r\n            var model = {\r\n                FactorCount: factorDetai" +
                "ls.Count,\r\n                ChequeCount: chequeDetails.Count,\r\n                BaseF" +
                "actorDate: $(\"#txtFactorDate\").val(),\r\n                BaseChequeDate: $(\"#txtChequeDat" +
                "e\").val(),\r\n                FactorDuration: factorDuration,\r\n                ChequeD" +
                "uration: chequeDuration,\r\n                FactorSum: factorDetails.SumAmount,\r\n        " +
                "        ChequeSum: chequeDetails.SumAmount,\r\n                InterestPercent: interest" +
                " + \"%\",\r\n                CustomerName: $(\"#cboCustomer\").lookupBuilder().getSelectedT" +
                "ext(),\r\n                FactorInterest: factorInterest,\r\n                ChequeInteres" +
                "t: chequeInterest,\r\n                FactorSumInterest: factorInterest + factorDetails.S" +
                "umAmount,\r\n                ChequeSumInterest: chequeInterest + chequeDetails.SumAmount," +
                "\r\n                ChequeDate: chequeRasDate,\r\n                FactorDate: factorRasDate" +
                "\r\n            };\r\n            var baseCurrencyName = window.top.$(\'#hfBaseCurrencyNam" +
                "e\').val();\r\n            var dateDiff = Number(chequeDuration) - Number(factorDuration);" +
                "\r\n            var dateDiffTxt = dateDiff === 0 ? window.top.isEqual : (Math.abs(dateDif" +
                "f) + \" \" + window.top.day + \" \" + (dateDiff > 0 ? window.top.later : window.top.sooner" +
                "));\r\n            var amountDiff = chequeDetails.SumAmount - factorDetails.SumAmount;\r\n    " +
                "        var amountDiffTxt = amountDiff === 0 ? window.top.isEqual : (numberWithCommas(Mat" +
                "h.abs(amountDiff)) + \" \" + baseCurrencyName + \" \" + (amountDiff > 0 ? window.top.moreTh" +
                "an : window.top.lessThan));\r\n            setJsonValue(model, \"#divFinalInfo\");\r\n      " +
                "      $(\"#lblRas\").text(dateDiffTxt);\r\n            $(\"#lblAmount\").text(amountDiffTxt);" +
                "\r\n\r\n            var chequeInterestDiff = chequeInterest - factorInterest;\r\n            $" +
                "(\"#lblInterestType\").text(\"بهره \" + (dateDiff > 0 ? \"تاخیر \" : \"تعجیل \") + \"چک ها با بهر" +
                "ه \" + interest + \"%\" + \"مبلغ فاکتورها، برای \" + Math.abs(dateDiff) + \" روز \" + (dateDiff >" +
                " 0 ? \"تاخیر\" : \"تعجیل\") + \" در راس معادل \" + numberWithCommas(Math.abs(chequeInterestDiff" +
                ")) + \" \" + baseCurrencyName + \" است \");\r\n        }\r\n\r\n        async function addDays(d" +
                "ateLocal, days) {\r\n            var newDate;\r\n            await ajax({\r\n                u" +
                "rl: \"Treasury/AddDays\",\r\n                data: { dateLocal: dateLocal, days: days },\r\n   " +
                "             success: function (result) {\r\n                    newDate = result;\r\n      " +
                "          }\r\n            });\r\n            return newDate;\r\n        }\r\n\r\n\r\n\r\n        $" +
                "(\".go-step\").on(\"click\", async function (e) {\r\n            var level = $(this).attr(" +
                "\"data-target\");\r\n            if (level == \"step2\" && $(e.target).hasClass(\"button-acce" +
                "pt\")) {\r\n                var exceptionText = checkValidation(\'\');\r\n                if (exc" +
                "eptionText === \'\') {\r\n                    await getFactorFinancialList();\r\n           " +
                "         await getChequeFactorList();\r\n                    loadGrid(\"grdNoSelectFactor" +
                "\");\r\n                    loadGrid(\"grdNoSelectCheque\");\r\n                    loadGri" +
                "d(\"grdSelectFactor\");\r\n                    loadGrid(\"grdSelectCheque\");\r\n               " +
                "     showNextStep(\"step2\");\r\n                }\r\n                else {\r\n               " +
                "     showMsgModal(0, exceptionText);\r\n                }\r\n            }\r\n            " +
                "else if (level == \"step4\") {\r\n                setFinalInfo();\r\n                showNex" +
                "tStep(level);\r\n            }\r\n            else\r\n                showNextStep(level);" +
                "\r\n        });\r\n\r\n        function showNextStep(step) {\r\n            $(\".div-step\")." +
                "hide();\r\n            $(\"#\" + step).show();\r\n        }\r\n\r\n\r\n\r\n        \r\n\r\n        asyn" +
                "c function getEventLookupCombo($combo, search, code) {\r\n            code = code?.toSt" +
                "ring();\r\n            const data = await getCorrespondentItems(search, code, {isActive:" +
                " true });\r\n            $combo.lookupBuilder().bindData(data);\r\n        }\r\n        asyn" +
                "c function getCorrespondentItems(search, selectedCode, params) {\r\n            let data" +
                ";\r\n            const url = window.top.api.general.correspondent.getItems;\r\n          " +
                "  const body = { search, selectedCode, ...params };\r\n            const header = await " +
                "getHeader(url, JSON.stringify(body));\r\n            await ajax({\r\n                headers" +
                ": header,\r\n                url: url,\r\n                data: body,\r\n                succ" +
                "ess: function (result) {\r\n                    data = addRecordCount(result.Data);\r\n      " +
                "          }\r\n            });\r\n            return data;\r\n        }\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n" +
                "\r\n\r\n    ");
        }
        #pragma warning restore 1998

        /// <summary>
        /// Renders the columns element by opening a tag helper scope, letting GridViewColumns
        /// process it, filling in the inner markup when the helper left it untouched, and writing
        /// the result into the page.
        /// </summary>
        private async global::System.Threading.Tasks.Task RenderColumnsAsync()
        {
            WriteLiteral("\r\n                        ");
            // Begin creates a new execution context for the columns element in start-and-end-tag
            // mode. It registers RenderColumnsContentAsync as the callback that produces the
            // element's inner markup. The returned context replaces the shared field until End
            // restores the outer one.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("columns", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "65cd3d3b78dae85e95297312c9d3ab09e8c8ec96dd89e43804cc5700195fb0b6122569", RenderColumnsContentAsync);
            // A fresh GridViewColumns instance is created for this element, so no state from
            // another occurrence carries over.
            __Utils_GridViewColumns = CreateTagHelper<global::Utils.GridViewColumns>();
            // Only helpers added to the context take part in the run, so this step must come
            // before RunAsync.
            __tagHelperExecutionContext.Add(__Utils_GridViewColumns);
            // Runs every helper in the context. A helper may read or replace the element's output,
            // including its content.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When no helper set the content, the inner markup still has to be produced. Otherwise
            // the element would be written with an empty body.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                // Invokes the content callback given to Begin and stores its output as the
                // element's content.
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished start tag, content and end tag to the page output.
            Write(__tagHelperExecutionContext.Output);
            // End pops this element's scope and returns the enclosing execution context, so later
            // writes in an outer element use the correct context again.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    ");
        }
    }
}
#pragma warning restore 1591
