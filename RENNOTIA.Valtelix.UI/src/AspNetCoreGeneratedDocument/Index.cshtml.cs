/*
 * Renders parts of the home page view: a grid-button tag helper that wraps a delete-alarm button,
 * and inline JavaScript blocks that run in the browser. The script blocks take values from server
 * settings, the login and the model, then use jQuery to wire up tab, menu and robot-panel clicks.
 * The delete button's onclick and each alert item's delete icon both call deleteAlarm, which the
 * notifications script defines. Requests from the browser go back to the server through ajax calls
 * to GeneralApi endpoints.
 */
#pragma warning disable 1591

using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.UI.Utils;

namespace AspNetCoreGeneratedDocument
{
    internal sealed partial class Views_Home_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<RENNOTIA.Valtelix.UI.Models.IndexModel>
    {
        /// <summary>
        /// Opens a tag-helper scope for a containerButton element, attaches a GridViewButton helper
        /// and runs it. WriteDeleteAlarmButtonAsync supplies the element's child content. If the
        /// helper leaves the content unmodified, SetOutputContentAsync renders that child content,
        /// so the button still appears. Begin and End are paired, and End restores the enclosing
        /// execution context.
        /// </summary>
        private async Task WriteAlarmGridButtonsAsync()
        {
            WriteLiteral("\r\n                                                                                    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("containerButton", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "9c5bb1de11aa059e7ba33a6fdfeed035e6c5db76957d78e84aa23946140e51d1409225", WriteDeleteAlarmButtonAsync);
            __Utils_GridViewButton = CreateTagHelper<global::Utils.GridViewButton>();
            __tagHelperExecutionContext.Add(__Utils_GridViewButton);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n                                                                                ");
        }

        /// <summary>
        /// Writes the grid button's child content: an input whose value comes from
        /// translate.GetValue. Its onclick passes the element itself to deleteAlarm. Because
        /// deleteAlarm receives an element rather than a number, it takes its grid path and reads
        /// the selected rows of the enclosing .grid.
        /// </summary>
        private async Task WriteDeleteAlarmButtonAsync()
        {
            WriteLiteral("\r\n                                                                                        <input type=\"button\" class=\"button-default\"");
            BeginWriteAttribute("value", " value=\"", 177745, "\"", 177779, 1);
            WriteAttributeValue("", 177753, translate.GetValue("حذف"), 177753, 26, false);
            EndWriteAttribute();
            WriteLiteral(" onclick=\"deleteAlarm(this)\" />\r\n                                                                                    ");
        }

        /// <summary>
        /// Emits JavaScript variable declarations for client scripts, combining server
        /// configuration with the current login. A null loginInfo is allowed: the currency name
        /// becomes an empty string and isEnDate becomes 0.
        /// </summary>
        private async Task WriteClientSettingsScriptAsync(LoginInfoModel loginInfo)
        {
            WriteLiteral(@"
            var config = ");
            // SessionTimeout is multiplied by 60 before it reaches the script, so a SessionTimeout
            // of 20 is written as config = 1200.
            Write(AppConfigurationManager.AppSettings.SessionTimeout * 60);
            WriteLiteral(@";
            var isLeftToRight = $(""#hfIsLeftToRight"").val() === ""true"" ? true : false;
            var rial = """);
            Write(loginInfo != null ? loginInfo.BaseCurrencyName : "");
            WriteLiteral(@""";
            var productImageUrl = """);
            Write(ConstManager.ProductImageFolderPath);
            WriteLiteral(@""";
            var allowUploadFileSize = ");
            Write(AppConfigurationManager.AppSettings.UploadSize);
            WriteLiteral(";\r\n            var errorExceptionsUploadSize = \"");
            // The upload-size message receives UploadSize divided by 1024, while
            // allowUploadFileSize keeps the raw value. With an UploadSize of 5120, the script gets
            // 5120 and a message formatted with 5.
            Write(string.Format(translate.Format_UploadSize, AppConfigurationManager.AppSettings.UploadSize / 1024));
            WriteLiteral(@""";
            var isEnDate = ");
            // isEnDate is 1 only when a login exists and its DateTimeType differs from the enum's
            // default value. Every other case, including a missing login, gives 0.
            Write(loginInfo != null && loginInfo.DateTimeType != default(global::Utils.DateTimeType) ? "1" : "0");
            WriteLiteral(";\r\n        ");
        }

        /// <summary>
        /// Emits the dashboard script: the shortcut list from the model, document-ready handlers
        /// for menus, tabs and the robot panel, and the functions that fill and reveal the
        /// quick-access box.
        /// </summary>
        private async Task WriteShortcutsScriptAsync()
        {
            WriteLiteral(@"
            var shortCuts = '");
            // Model.ShortCuts is written unencoded between single quotes, so the script holds it
            // as a string such as 12|34, which refreshShortcuts later splits on the pipe.
            Write(Html.Raw(Model.ShortCuts));
            // On document ready, the script stores the hidden menu value in localStorage: under
            // menu-melroria when hfActiveModule is 5, and under menu otherwise. It then clears the
            // hidden field. The stored value is JSON.stringify applied to a string, so
            // refreshShortcuts parses it twice: the first parse returns the menu text, the second
            // returns the array. Each shortcut id is matched against GhId or GhIdByCode; ids with
            // no match add nothing. showShortcuts shows the quick-access box only when some
            // element carries data-access ShortcutAccess.
            WriteLiteral(@"';
            $(document).ready(function () {
                $("".more-menu"").click(function () {
                    $(this).next().show();
                });
                $(document).on('click', function (e) {
                    if (!$(e.target).closest('.more-box').length && !$(e.target).is('.more-menu')) {
                        $('.more-box').hide();
                    }
                });
                $("".dash-tabs-btn div"").on(""click"", function () {
                    $("".dash-tabs-btn div"").removeClass(""active"");
                    $(this).addClass(""active"");

                    $("".dash-tab"").removeClass(""active"");
                    const id = $(this).attr(""data-dash-tab"");
                    $(`#${id}`).addClass(""active"");
                });
                $("".openRobot"").on(""click"", function () {
                    $("".valtelix-robots"").toggleClass(""show"");
                });
                $("".close-robots"").on(""click"", function () {
                    $("".valtelix-robots"").removeClass(""show"");
                });
                $('body').on('click', function (event) {
                    if (!$(event.target).closest('.valtelix-robots').length && !$(event.target).closest('.openRobot').length) {
                        $('.valtelix-robots').removeClass('show');
                    }
                });
                $(""#tabId-1"").on(""click"", function () {
                    $(this).addClass(""active"");
                    $("".section-tab-1"").show();
                    $("".section-tab-2"").hide();
                    $(""#tabId-2"").removeClass(""active"");
                });
                $(""#tabId-2"").on(""click"", function () {
                    $(this).addClass(""active"");
                    $("".section-tab-2"").show();
                    $("".section-tab-1"").hide();
                    $(""#tabId-1"").removeClass(""active"");
                });
                $('a[data-toggle=""pill""][href=""#notification""]').on(""shown.bs.tab"", function () {
                    loadNotificationTabData();
                });
                if ($(""#notification"").hasClass(""active"")) {
                    loadNotificationTabData();
                }

                if($(""#hfActiveModule"").val() == ""5""){
                    localStorage.setItem(""menu-melroria"", JSON.stringify($(""#hfMenu"").val()));
                }
                else{
                    localStorage.setItem(""menu"", JSON.stringify($(""#hfMenu"").val()));
                }
                $(""#hfMenu"").val("""");
            });
            function refreshShortcuts() {
                $(""#shortCuts"").empty();
                var menu = JSON.parse(localStorage.getItem(""menu""));
                var menus = JSON.parse(menu);
                shortCuts.split('|').forEach((element) => {
                    var menuItem = menus.find(menu => (menu.GhId == element || menu.GhIdByCode ==element));
                    var menuItemName = element;
                    if (menuItem) {
                        menuItemName = menuItem.Caption;
                        const menuIcon = menuItem.IconId ? ""img/pages/menu/"" + menuItem.IconId + "".svg"" : """";
                        $(""#shortCuts"").append(`
                            <div class='col-3 col-sm-3 q-item' onclick=""openInTab('${menuItem.Href}','${menuItemName}','${menuIcon}',true);"" >
                                ${(menuItem.IconId ? `<img src='${menuIcon}' alt = '${menuItemName}' loading = ""lazy"" style = ""max-width: 18px;"" />` : """")}
                                ${menuItemName}
                            </div>`);
                    }
                })
            }
            function showShortcuts(){
                if ($(""[data-access='ShortcutAccess']"").length === 0)
                    return;
                $("".dash-box.quick-access"").show();
            }
        ");
        }

        /// <summary>
        /// Emits the notification script. The dashboard script calls loadNotificationTabData when
        /// the notification pill is shown or is already active. That function loads the alert list
        /// when the second tab is active; otherwise it reloads the product order grid, if one
        /// exists. loadAlerts clears the list and appends one item per result, sorted by AlarmCode
        /// descending. Each text field passes through jQuery text() and html(), so it is inserted
        /// as escaped text.
        /// </summary>
        private async Task WriteNotificationsScriptAsync()
        {
            WriteLiteral(@"
            var documentCount = '");
            // LastDocumentCount is written unencoded inside single quotes, so the script holds it
            // as a string.
            Write(Html.Raw(Model.LastDocumentCount));
            // deleteAlarm accepts either a number or an all-digit string from an alert item, or a
            // button element. For example, deleteAlarm("42") sends codes [42] and then reloads the
            // alerts. For an element, it collects AlarmCode from the selected rows of the
            // enclosing grid and stops with a choose-item message if none are selected. After
            // deleting, it clears the selection and reloads the grid. loadGrid posts the filter,
            // sort, page and date range. When exporting, it sends pageNo -1 and passes the result
            // to exportExcel.
            WriteLiteral(@"';
            function loadNotificationTabData() {
                if ($(""#tabId-2"").hasClass(""active"")) {
                    loadAlerts();
                } else if ($(""#grdProductOrderCountList"").length) {
                    reloadProductCount();
                }
            }
            function deleteAlarm(sender) {
                var codes;
                var fromMessageList = typeof sender === ""number""
                    || (typeof sender === ""string"" && /^\d+$/.test(sender));
                var gridId;
                var gridBuilder;
                if (fromMessageList) {
                    codes = [Number(sender)];
                } else {
                    gridId = $(sender).closest("".grid"").attr(""id"");
                    gridBuilder = $(""#"" + gridId).gridBuilder();
                    codes = gridBuilder.getSelectedRowsCellValue(""AlarmCode"");
                    if (codes.length === 0) {
                        showMsgModal(0, window.top.chooseItem);
                        return;
                    }
                    codes = codes.map(function (c) { return Number(c); });
                }
                ajax({
                    url: ""GeneralApi/DeleteAlarm"",
                    loading: true,
                    data: {
                        codes: codes
                    },
                    success: function () {
                        if (fromMessageList) {
                            loadAlerts();
                        } else {
                            showMsgModal(2, window.top.deletedSuccessfully);
                            gridBuilder.changeSelection(-1, false);
                            loadGrid(gridId);
                        }
                    }
                });
            }
            function loadAlerts() {
                $("".items.alert"").empty();
                ajax({
                    url: ""GeneralApi/GetValtelixMessageAlarmList"",
                    data: {
                        filter: "" where 1=1 "",
                        sort: ""AlarmCode Desc"",
                        pageNo: 1,
                        fromDate: """",
                        toDate: """"
                    },
                    success: function (data) {
                        data.forEach(function (item) {
                            $("".items.alert"").append("" <div class='item' > "" +
                                ""   <div class='item-header' > "" +
                                ""   <div class='title' >"" + $('<div>').text(item.MessageSummary).html() + ""</div>"" +
                                ""   <img src = 'img/delete2.svg' onclick='deleteAlarm("" + item.AlarmCode + "");' /> "" +
                                ""   </div> "" +
                                "" <div class='under-header' > "" +
                                "" <div class='text' > "" + $('<div>').text(item.Summary).html() + "" </div> "" +
                                "" <div class='date' > "" + $('<div>').text(item.DateLocal).html() + "" </div> "" +
                                "" </div> "" +
                                "" </div> "");
                        });
                    }
                });
            }
            function reloadProductCount() {
                loadGrid(""grdProductOrderCountList"", { exportExcel: false });
            }
            function loadGrid(gridId, objectParameter) {
                var url = """";
                var gridBuilder = $(""#grdProductOrderCountList"").gridBuilder();
                var isExportExcel = objectParameter && objectParameter.exportExcel ? true : false;
                ajax({
                    url: ""GeneralApi/GetProductOrderCountAlarmList"",
                    gridBuilder: gridBuilder,
                    data: {
                        filter: gridBuilder.getFilter(),
                        sort: gridBuilder.getSortFields(),
                        pageNo: isExportExcel ? -1 : gridBuilder.getCurrentPageNumber(),
                        fromDate: $(""#txtFromDate"").val(),
                        toDate: $(""#txtToDate"").val()
                    },
                    success: function (data) {
                        if (isExportExcel) {
                            exportExcel(data, gridBuilder.getColumns(), gridBuilder.getColumnsCaption());
                        }
                        else
                            gridBuilder.loadData(data);
                    }
                });
            }
        ");
        }
    }
}
#pragma warning restore 1591
