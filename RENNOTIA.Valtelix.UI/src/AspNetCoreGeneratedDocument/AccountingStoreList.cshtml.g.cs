#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a", @"/Views/Store/AccountingStoreList.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"712a8876a2c9cae9bee5e618f0310bc4a660329b22762f18abd2a069216cf56b", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Store/AccountingStoreList.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed partial class Views_Store_AccountingStoreList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        #pragma warning disable 1998
        private async global::System.Threading.Tasks.Task WriteGridContentAsync()
        {
            WriteLiteral("\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("columns", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a75415", WriteGridColumnsContentAsync);
            __Utils_GridViewColumns = CreateTagHelper<global::Utils.GridViewColumns>();
            __tagHelperExecutionContext.Add(__Utils_GridViewColumns);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("buttons", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a101200", WriteGridButtonsContentAsync);
            __Utils_GridViewButtons = CreateTagHelper<global::Utils.GridViewButtons>();
            __tagHelperExecutionContext.Add(__Utils_GridViewButtons);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                ");
        }

        private async global::System.Threading.Tasks.Task WriteScriptSectionAsync()
        {
            WriteLiteral("\r\n    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "cb87941dfd134c84cb81f4f9ec1c39625814a382136e7cb78f10f585fa9b675a106717", WriteScriptContentAsync);
            __WebOptimizer_Taghelpers_ScriptTagHelper = CreateTagHelper<global::WebOptimizer.Taghelpers.ScriptTagHelper>();
            __tagHelperExecutionContext.Add(__WebOptimizer_Taghelpers_ScriptTagHelper);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n\r\n");
        }

        private async global::System.Threading.Tasks.Task WriteScriptContentAsync()
        {
            WriteLiteral(
                "\r\n" +
                "        var productList;\r\n" +
                "        var gridBuilderNoSelect;\r\n" +
                "        var gridBuilderSelect;\r\n" +
                "        var gridBuilderList;\r\n" +
                "        $(document).ready(function () {\r\n" +
                "            $(\".menu-item\").on(\"click\", function () {\r\n" +
                "                $(\".menu-item\").removeClass(\"selected-menu-item\");\r\n" +
                "                $(\".div-content\").hide();\r\n" +
                "                $(this).addClass(\"selected-menu-item\");\r\n" +
                "                $(\"#\" + $(this).attr(\"data-target\")).show();\r\n" +
                "            });\r\n" +
                "            gridBuilderNoSelect = $(\"#gridNoSelect\").gridBuilder();\r\n" +
                "            gridBuilderSelect = $(\"#gridSelect\").gridBuilder();\r\n" +
                "            gridBuilderList = $(\"#gridList\").gridBuilder();\r\n" +
                "            gridBuilderNoSelect.onExportClick(function () {\r\n" +
                "                loadGrid(\"gridNoSelect\", { exportExcel: true });\r\n" +
                "            });\r\n" +
                "            gridBuilderSelect.onExportClick(function () {\r\n" +
                "                loadGrid(\"gridSelect\", { exportExcel: true });\r\n" +
                "            });\r\n" +
                "            $(\"#cboProductGroup\").lookupBuilder().onChanged(async function () {\r\n" +
                "                getNoDocumentProductTurnoverList();\r\n" +
                "            });\r\n" +
                "            $(\"#cboDocumentType\").lookupBuilder().onChanged(async function () {\r\n" +
                "                getNoDocumentProductTurnoverList();\r\n" +
                "            });\r\n" +
                "            initial();\r\n" +
                "        });\r\n" +
                "        async function initial() {\r\n" +
                "            await getNoDocumentProductTurnoverList();\r\n" +
                "            \r\n" +
                "            await loadGrid(\"gridList\");\r\n" +
                "            closeLoading();\r\n" +
                "            $(\"#divMain\").show();\r\n" +
                "        }\r\n" +
                "        async function getNoDocumentProductTurnoverList() {\r\n" +
                "            await ajax({\r\n" +
                "                gridBuilder: gridBuilderNoSelect,\r\n" +
                "                url: \"SaleApi/GetProductTurnoverList\",\r\n" +
                "                data: { \r\n" +
                "                    fromDate: $(\"#txtFromDate\").val(), \r\n" +
                "                    toDate: $(\"#txtToDate\").val(), \r\n" +
                "                    productGroupCode: $(\"#cboProductGroup\").lookupBuilder().getSelectedValue() || -1,\r\n" +
                "                    documentTypeCode: $(\"#cboDocumentType\").lookupBuilder().getSelectedValue() || -1,\r\n" +
                "                    haveDocument: false \r\n" +
                "                },\r\n" +
                "                success: function (result) {\r\n" +
                "                    productList = result;\r\n" +
                "                    productList.forEach(function(item){\r\n" +
                "                        item.IsSelected = false;\r\n" +
                "                    });\r\n" +
                "                    loadGrid(\"gridNoSelect\");\r\n" +
                "                    loadGrid(\"gridSelect\");\r\n" +
                "                }\r\n" +
                "            });\r\n" +
                "        }\r\n" +
                "        async function getEventLookupCombo($combo, search, code = \"\") {\r\n" +
                "            code = code?.toString();\r\n" +
                "            let data;\r\n" +
                "            const id = $combo.attr(\"id\");\r\n" +
                "            switch (id) {\r\n" +
                "                case \"cboProductGroup\":\r\n" +
                "                    data = await getProductGroupItems(search, code);\r\n" +
                "                    break;\r\n" +
                "                case \"cboDocumentType\":\r\n" +
                "                    data = await getDocumentTypeItems(search, code);\r\n" +
                "            }\r\n" +
                "            if (data)\r\n" +
                "                $combo.lookupBuilder().bindData(data);\r\n" +
                "        }\r\n" +
                "        async function getProductGroupItems(search, selectedCode) {\r\n" +
                "            let data;\r\n" +
                "            const url = window.top.api.wareHouse.productGroup.getItems;\r\n" +
                "            const body = { search, selectedCode };\r\n" +
                "            const header = await getHeader(url, JSON.stringify(body));\r\n" +
                "            await ajax({\r\n" +
                "                headers: header,\r\n" +
                "                url: url,\r\n" +
                "                data: body,\r\n" +
                "                success: function (result) {\r\n" +
                "                    data = addRecordCount(result.Data);\r\n" +
                "                }\r\n" +
                "            });\r\n" +
                "            return data;\r\n" +
                "        }\r\n" +
                "        async function getDocumentTypeItems(search, selectedCode) {\r\n" +
                "            let data;\r\n" +
                "            const url = window.top.api.wareHouse.documentType.getItems;\r\n" +
                "            const body = { search, selectedCode };\r\n" +
                "            const header = await getHeader(url, JSON.stringify(body));\r\n" +
                "            await ajax({\r\n" +
                "                headers: header,\r\n" +
                "                url: url,\r\n" +
                "                data: body,\r\n" +
                "                success: function (result) {\r\n" +
                "                    data = addRecordCount(result.Data);\r\n" +
                "                }\r\n" +
                "            });\r\n" +
                "            return data;\r\n" +
                "        }\r\n" +
                "\r\n" +
                "        \r\n" +
                "        async function loadGrid(gridId, objectParameter) {\r\n" +
                "            var gridBuilder;\r\n" +
                "            var data;\r\n" +
                "            var isExportExcel = objectParameter && objectParameter.exportExcel ? true : false;\r\n" +
                "            const actionFooter = objectParameter?.actionFooter;\r\n" +
                "            let sumData = {};\r\n" +
                "            const builder = $(\"#\"+gridId).gridBuilder();\r\n" +
                "            const filter = builder.getFilter();\r\n" +
                "            switch (gridId) {\r\n" +
                "                case \"gridSelect\":\r\n" +
                "                    gridBuilder = gridBuilderSelect;\r\n" +
                "                    data = productList.filter(x => x.IsSelected);\r\n" +
                "                    \r\n" +
                "                    break;\r\n" +
                "                case \"gridNoSelect\":\r\n" +
                "                    gridBuilder = gridBuilderNoSelect;\r\n" +
                "                    data = productList.filter(x => !x.IsSelected);\r\n" +
                "                    \r\n" +
                "                    break;\r\n" +
                "                case \"gridList\":\r\n" +
                "                    gridBuilder = gridBuilderList;\r\n" +
                "                    await ajax({\r\n" +
                "                        gridBuilder: gridBuilder,\r\n" +
                "                        url: \"SaleApi/GetProductTurnoverList\",\r\n" +
                "                        data: {\r\n" +
                "                            fromDate: $(\"#txtFromDateList\").val(), ToDate: $(\"#txtToDateList\").val(), HaveDocument: true,\r\n" +
                "                            filter: gridBuilder.getFilter(),\r\n" +
                "                            sort: gridBuilder.getSortFields(),\r\n" +
                "                            pageNo: isExportExcel ? -1 : gridBuilder.getCurrentPageNumber(),\r\n" +
                "                            actionFooter: actionFooter\r\n" +
                "                        },\r\n" +
                "                        success: function (result) {\r\n" +
                "                            data = result;\r\n" +
                "                        }\r\n" +
                "                    });\r\n" +
                "                    break;\r\n" +
                "            }\r\n" +
                "            if (isExportExcel)\r\n" +
                "                exportExcel(data, gridBuilder.getColumns(), gridBuilder.getColumnsCaption(), false, gridBuilder.container.attr(\"data-model\"));\r\n" +
                "            else if (actionFooter)\r\n" +
                "                sumData = data[0];\r\n" +
                "            else{\r\n" +
                "                gridBuilder.loadData(data);\r\n" +
                "                if (filter)\r\n" +
                "                    gridBuilder.reload();\r\n" +
                "            }\r\n" +
                "            return sumData;\r\n" +
                "        }\r\n" +
                "        function addRemoveAll(state) {\r\n" +
                "            var gridBuilder = state ? gridBuilderNoSelect : gridBuilderSelect;\r\n" +
                "            gridBuilder.setSelected(-1);\r\n" +
                "            var code = gridBuilder.getSelectedRowsCellValue(\"ArticleCode\");\r\n" +
                "            changeSelectedState(code, state);\r\n" +
                "        }\r\n" +
                "        function addRemoveSingle(state) {\r\n" +
                "            var gridBuilder = state ? gridBuilderNoSelect : gridBuilderSelect;\r\n" +
                "            var codes = gridBuilder.getSelectedRowsCellValue(\"ArticleCode\");\r\n" +
                "            if (codes.length === 0) {\r\n" +
                "                var activeRowCode = gridBuilder.getActiveRowCellValue(\"ArticleCode\");\r\n" +
                "                if (activeRowCode)\r\n" +
                "                    codes.push(activeRowCode);\r\n" +
                "            }\r\n" +
                "            changeSelectedState(codes, state);\r\n" +
                "        }\r\n" +
                "        function changeSelectedState(value, state) {\r\n" +
                "            for (var i = 0; i < value.length; i++) {\r\n" +
                "                var item = productList.find(x => x.ArticleCode === Number(value[i]));\r\n" +
                "                item.IsSelected = state;\r\n" +
                "            }\r\n" +
                "            gridBuilderNoSelect.setUnselected(-1);\r\n" +
                "            gridBuilderSelect.setUnselected(-1);\r\n" +
                "            loadGrid(\"gridNoSelect\");\r\n" +
                "            loadGrid(\"gridSelect\");\r\n" +
                "        }\r\n" +
                "        function insertStoreAccDocument() {\r\n" +
                "            var factorArticleCodeList = productList.filter(function (item) { return item.IsSelected }).map(function (item) { return item.ArticleCode; });\r\n" +
                "            ajax({\r\n" +
                "                loading: true,\r\n" +
                "                url: \"SaleApi/InsertStoreAccDocument\",\r\n" +
                "                data: { factorArticleCodeList: factorArticleCodeList, documentDate: $(\"#txtDocumentDate\").val(), summery: $(\"#txtSummery\").val() },\r\n" +
                "                success: function (result) {\r\n" +
                "                    showMsgModal(2, result.FinalMessage);\r\n" +
                "                    refresh();\r\n" +
                "                }\r\n" +
                "            });\r\n" +
                "        }\r\n" +
                "        function refresh() {\r\n" +
                "            getNoDocumentProductTurnoverList();\r\n" +
                "            loadGrid(\"gridList\");\r\n" +
                "        }\r\n" +
                "        function openAccountingStoreDelate() {\r\n" +
                "            var rowIndex = gridBuilderList.getActiveRowIndex();\r\n" +
                "            var code = gridBuilderList.getCellValue(rowIndex, \"AccDocumnetCode\");\r\n" +
                "            var title = window.top.deleteStoreAccountingDocument;\r\n" +
                "            var src = \"Store/AccountingStoreDelete?code=\" + code;\r\n" +
                "            openInModal('', src, title, \"1000\", \"\");\r\n" +
                "        }\r\n" +
                "        function selectAll(state) {\r\n" +
                "            const builder = $(\"#\" + (state ? \"gridNoSelect\" : \"gridSelect\")).gridBuilder();\r\n" +
                "            const filter = builder.getFilter();\r\n" +
                "            const filteredData = builder.filterRecordsJson;\r\n" +
                "            let data = productList.filter(x => (x.IsSelected === (state !== true)));\r\n" +
                "            if (filter){\r\n" +
                "                data = data.filter(x => filteredData.some(y => y.ArticleCode === x.ArticleCode ));\r\n" +
                "            }\r\n" +
                "            data.forEach(function(item){\r\n" +
                "                item.IsSelected = state\r\n" +
                "            });\r\n" +
                "            gridBuilderNoSelect.setUnselected(-1);\r\n" +
                "            gridBuilderSelect.setUnselected(-1);\r\n" +
                "\r\n" +
                "            loadGrid(\"gridNoSelect\");\r\n" +
                "            loadGrid(\"gridSelect\");\r\n" +
                "        }\r\n" +
                "    ");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
