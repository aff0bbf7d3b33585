/*
 * Renders a grid element and its client-side setup script from a gridView tag and its nested child
 * tags. The parent GridView helper first puts the lower-case flag and sort fields into the shared
 * tag context, then renders its children, which emit a thead of header cells, an editable tbody, a
 * hidden menu, hidden buttons and an events div. It parses that child HTML with HtmlAgilityPack,
 * turns the events div into script calls and collects column lists from the header cells. For one
 * entry assembly it can replace the header with per-user columns read from SQL Server, then wraps
 * everything in a table. The script goes into a StringBuilder kept in HttpContext.Items under
 * "ScriptBuilder", so every grid in one request appends to the same buffer, and the edit template
 * signals the parent through the "GridViewEditable" request item.
 */
using System.Data;
using Microsoft.Data.SqlClient;
using System.Reflection;
using System.Text;
using System.Text.Json;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace Utils;

/// <summary>
/// تگ هلپر برای ایجاد جدول مستندسازی
/// </summary>
[HtmlTargetElement("gridView")]
[RestrictChildren("columns", "dropdownMenu", "editTemplate", "buttons", "clientSideEvents")]
public class GridView : TagHelper
{
    /// <summary>
    /// دریافت اشیاء کنترل کنونی
    /// </summary>
    [ViewContext]
    public ViewContext ViewContext { get; set; }

    /// <summary>
    /// آی دی جدول مستندسازی که به عنوان تگ آی دی از ویوو دریافت می گردد
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// ترتیب تب بین المنت ها
    /// </summary>
    public int? TabIndex { get; set; }

    /// <summary>
    /// فیلد کلید
    /// </summary>
    public string KeyField { get; set; }

    /// <summary>
    /// نام انتیتی
    /// </summary>
    public string EntityName { get; set; }

    /// <summary>
    /// نام فیلدها جهت مرتب سازی
    /// </summary>
    public string SortByFields { get; set; }

    /// <summary>
    /// عنوان فیلدریست جدول
    /// </summary>
    public string Caption { get; set; }

    /// <summary>
    /// نام گروهبندی ستون ها
    /// </summary>
    public string GroupingName { get; set; }

    /// <summary>
    /// حالت صفحه بندی در سمت کاربر
    /// </summary>
    public bool OfflinePaging { get; set; } = false;

    /// <summary>
    /// آیا صفحه بندی آفلاین ستون ها مرتب سازی شوند
    /// </summary>
    public bool OfflinePagingSortable { get; set; } = false;

    /// <summary>
    /// صفحه بندی داشته باشد یا خیر
    /// </summary>
    public bool NoPaging { get; set; } = false;

    /// <summary>
    /// گروه بندی باشد یا خیر
    /// </summary>
    public bool Grouping { get; set; } = false;

    /// <summary>
    /// چند انتخابی سطر باشد یا خیر
    /// </summary>
    public bool MultiSelect { get; set; } = false;

    /// <summary>
    /// خروجی اکسل داشته باشد یا خیر
    /// </summary>
    public bool ExportExcel { get; set; } = false;

    /// <summary>
    /// حالت لوور کیس در نامگذاری ستون ها
    /// </summary>
    public bool ToLowerCase { get; set; } = false;

    /// <summary>
    /// آیا گرید قابلیت دیتاگرید داشته باشند یا خیر
    /// </summary>
    public bool Expandable { get; set; } = false;

    /// <summary>
    /// آیا این گرید اتصال به توابع برنامه دارد یا خیر
    /// </summary>
    public bool HasFunction { get; set; }

    /// <summary>
    /// تنظیم بازشو شدن کمبولیست ستون ها در زمان دابل کلیک بروی سطر
    /// </summary>
    public bool AutoOpenCombo { get; set; }

    /// <summary>
    /// empty grid enable on view datatype
    /// </summary>
    public bool CheckedRecordAll { get; set; } = false;

    /// <summary>
    /// افزودن فیلد به گرید در زمان شخصی سازی ستون ها توسط کاربر
    /// </summary>
    public string OtherFields { get; set; }

    /// <summary>
    /// set change filed self
    /// </summary>
    public bool IsChangeSelf { get; set; } = false;

    /// <summary>
    /// دادن اجازه ویرایش گرید به کاربر
    /// </summary>
    public bool CanModify { get; set; } = true;

    /// <summary>
    /// تعداد صفحه گرید که به طور پیش فرض روی صد قرار گرفته است
    /// </summary>
    public int PageSize { get; set; } = 100;

    /// <summary>
    /// آیا گرید فعال باشد
    /// </summary>
    public bool Enabled { get; set; } = true;

    /// <summary>
    /// آیا جدول نیاز به لاگ اطلاعات جدول را دارد
    /// </summary>
    public bool WithLogData { get; set; } = true;

    /// <summary>
    /// منبع داده جدول
    /// </summary>
    public object Source { get; set; }

    /// <summary>
    /// Call order matters here: the context items must be added before GetChildContentAsync because
    /// GridViewColumn reads them while it renders, and the editable flag can only be read after the
    /// children render, since GridViewEditTemplate sets it during that step.
    /// </summary>
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        // Only one specific entry assembly name enables the login-based text direction and the
        // per-user column lookup; for any other application isLeftToRight stays false and the
        // markup columns are used as written.
        var applicationName = Assembly.GetEntryAssembly()?.GetName().Name;

        // The buffer is created by the first grid rendered in the request and reused by later
        // ones, so their scripts accumulate in render order.
        if (ViewContext.HttpContext.Items["ScriptBuilder"] == null)
            ViewContext.HttpContext.Items.Add("ScriptBuilder", new StringBuilder());

        var scriptBuilder = ViewContext.HttpContext.Items["ScriptBuilder"] as StringBuilder;

        // Any style or class written in the view is dropped and replaced, so the grid always fills
        // its positioned container absolutely.
        output.TagName = "div";
        output.Attributes.RemoveAll("style");
        output.Attributes.RemoveAll("class");
        output.Attributes.SetAttribute("id", Id);
        output.Attributes.SetAttribute("class", "grid");
        output.Attributes.SetAttribute("style", "position:absolute;top:0;bottom:0;left:0;right:0;");
        if (MultiSelect) output.Attributes.SetAttribute("data-multiSelect", "true");
        if (OfflinePaging) output.Attributes.SetAttribute("data-offlinePaging", "true");
        if (KeyField.IsNotEmpty()) output.Attributes.SetAttribute("data-key", KeyField);
        if (EntityName.IsNotEmpty()) output.Attributes.SetAttribute("data-entity", EntityName);
        if (TabIndex.IsNotEmpty()) output.Attributes.SetAttribute("tabindex", TabIndex);
        if (HasFunction) output.Attributes.SetAttribute("data-function", true);

        context.Items.Add("ToLowerCase", ToLowerCase);
        context.Items.Add("SortByFields", SortByFields);

        // خواندن فرزندان کوئری
        var content = (await output.GetChildContentAsync()).GetContent();

        var editable =
            ViewContext.HttpContext.Items["GridViewEditable"]
                .ToBool(); // امکان ویرایش - مشخص شدن با تگ ادید تمپلیت

        // Removing the flag keeps the next grid in the same request from inheriting editability,
        // and lets that grid's own edit template add the key again without a duplicate-key error.
        ViewContext.HttpContext.Items.Remove("GridViewEditable");

        var menuBuilder = "";
        var builder = new StringBuilder();

        //= امکان صفحه بند در سمت سرور وجود ندارد - نیاز به آفلاین پیجینگ می باشد
        OfflinePaging = OfflinePaging || editable || Grouping || GroupingName.IsNotEmpty();

        //دریافت اطلاعات لاگین کاربر با توجه به کانکشن استرینگ
        var isLeftToRight = false;

        if (applicationName == "RENNOTIA.Gheyas.UI")
            isLeftToRight = GetLoginInfo()?.IsLeftToRight ?? false;

        // All options go into one gridBuilder object literal, and booleans are lower-cased so they
        // are valid script literals, e.g. ExportExcel=true gives "exportExcel:true". offlinePaging
        // is the forced value from above: a grid with an edit template emits offlinePaging: true
        // even when the attribute was false. canModify:false is written only when the grid is
        // editable and CanModify is false.
        builder.Append(
            "$('#" + Id + "').gridBuilder({ " +
            (CheckedRecordAll ? "checkedRecordAll: true," : "") + " isLeftToRight : " +
            isLeftToRight.ToString().ToLower() +
            ", withLogData:" + WithLogData.ToString().ToLower() + "," +
            (SortByFields.IsNotEmpty() ? "sortByFields:'" + SortByFields + "'," : "") +
            (Expandable ? "expandable:true," : "") +
            (editable && !CanModify ? "canModify:false," : "") +
            "exportExcel:" + ExportExcel.ToString().ToLower() +
            (AutoOpenCombo ? ",autoOpenCombo:true" : "") +
            ", offlinePagingSortable:" + OfflinePagingSortable.ToString().ToLower() +
            ", noPaging:" + NoPaging.ToString().ToLower() +
            ", grouping:" + Grouping.ToString().ToLower() +
            ", groupingName:'" + GroupingName + "'" +
            ", editable:" + editable.ToString().ToLower() +
            ", multiSelect: " + MultiSelect.ToString().ToLower() +
            ", offlinePaging: " + OfflinePaging.ToString().ToLower() +
            ", pageSize: " + PageSize.ToString() +
            ", popupMenuItems: " + (menuBuilder.IsEmpty() ? "null" : menuBuilder) +
            (IsChangeSelf ? ", isChangeSelf: true" : "") +
            "});");


        // Follow-up calls target a script variable named Id plus "Builder", e.g. Id "grid1" gives
        // grid1Builder.setCaption('...'). When Source is set, it is serialized to JSON inline, so
        // the first rows load without a separate request.
        if (Caption.IsNotEmpty()) builder.Append(Id + "Builder.setCaption('" + Caption + "');");
        if (Enabled.Not()) builder.Append(Id + "Builder.setEnabled(false);");
        if (Source.IsNotEmpty()) builder.Append(Id + "Builder.loadData(" + JsonSerializer.Serialize(Source) + ");");

        // خواندن فرزندان کوئری
        var html = new HtmlDocument();
        html.LoadHtml(content);

        // The clientSideEvents child renders as div.events, with one attribute per handler. Each
        // attribute other than class becomes a call such as grid1Builder.onRowChanged(refresh);.
        // OriginalName is used because HtmlAgilityPack lower-cases Name. The div is removed
        // afterwards so it does not end up inside the table.
        var eventList = html.DocumentNode.SelectSingleNode("div[@class='events']");
        if (eventList != null)
        {
            foreach (var attr in eventList.Attributes)
                if (attr.Name != "class" && attr.Value.IsNotEmpty())
                    builder.Append(Id + "Builder." + attr.OriginalName + "(" + attr.Value + ");");

            eventList.Remove();
        }

        // The XPath takes header cells from rows under a top-level thead, which is the single-row
        // structure GridViewColumns renders.
        var columns = html.DocumentNode.SelectNodes("thead //tr//td");
        // These five comma-separated lists become the grid's default column set in the script
        // below.
        var textColumns = "";
        var textColumnsCaption = "";
        var textColumnsWidth = "";
        var textColumnsCommas = "";
        var textColumnsImages = "";
        for (var i = 0; i < columns.Count; i++)
        {
            var caption = columns[i].InnerHtml;

            // Only cells with a data-id count as columns. A caption is appended only when it is
            // non-empty, so the caption list can be shorter than the column list.
            if (columns[i].HasAttributes)
            {
                var col = columns[i].Attributes.FirstOrDefault(x => x.Name == "data-id");
                var style = columns[i].Attributes.FirstOrDefault(x => x.Name == "style");
                var cls = columns[i].Attributes.FirstOrDefault(x => x.Name == "class");
                var type = columns[i].Attributes.FirstOrDefault(x => x.Name == "data-type");
                var mask = columns[i].Attributes.FirstOrDefault(x => x.Name == "data-mask");
                if (col != null)
                {
                    if (caption.IsNotEmpty())
                        textColumnsCaption += (textColumnsCaption.IsNotEmpty() ? "," : "") + caption;

                    textColumns += (textColumns.IsNotEmpty() ? "," : "") + col.Value;
                    if (style != null)
                    {
                        // The width comes from the first style part that has "width:" but not
                        // "min", e.g. "min-width:120px; width:120px;" splits into " width:120px",
                        // whose part after the colon with "px" removed gives "120".
                        var width = style.Value.Split(";").FirstOrDefault(x => !x.Contains("min") && x.Contains("width:"));
                        if (width != null)
                            textColumnsWidth += (textColumnsWidth.IsNotEmpty() ? "," : "") +
                                                width.Split(":")[1].Replace("px", "");
                    }

                    // Columns whose data-type is "image" are listed by their data-id.
                    if (type != null && type.Value == "image")
                        textColumnsImages += (textColumnsImages.IsNotEmpty() ? "," : "") + col.Value;

                    // Only the "price" mask enters the comma list; columns masked as "num" are not
                    // included.
                    if (mask != null && mask.Value == "price")
                        textColumnsCommas += (textColumnsCommas.IsNotEmpty() ? "," : "") + col.Value;
                }
            }
        }

        // This runs after the lists are built, so the script defaults describe the markup columns
        // while the rendered header may show the user's saved columns.
        if (applicationName == "RENNOTIA.Gheyas.UI")
            GetCustomizeGridColumns(html, columns);


        // OtherFields and each list are placed between single quotes as string values on the grid
        // object.
        builder.Append($"$('#{Id}').gridBuilder().defaultExtendedColumns='{OtherFields}';");
        builder.Append($"$('#{Id}').gridBuilder().defaultColumns='{textColumns}';");
        builder.Append($"$('#{Id}').gridBuilder().defaultColumnsCaption='{textColumnsCaption}';");
        builder.Append($"$('#{Id}').gridBuilder().defaultColumnsWidth='{textColumnsWidth}';");
        builder.Append($"$('#{Id}').gridBuilder().defaultColumnsCommas='{textColumnsCommas}';");
        builder.Append($"$('#{Id}').gridBuilder().defaultColumnsImages='{textColumnsImages}';");

        // The document's inner HTML now holds the thead, any edit tbody, and the menu and buttons
        // divs. Non-editable grids get an empty tbody so the table always has a body.
        output.Content.SetHtmlContent("<table>" + html.DocumentNode.InnerHtml + (editable ? "" : "<tbody></tbody>") +
                                      "</table>");

        // The script is not written into this tag's output; it only goes into the shared request
        // buffer.
        scriptBuilder?.Append(builder);
    }

    /// <summary>
    /// Replaces the header cells with the user's saved layout when one exists, and otherwise leaves
    /// the markup columns untouched.
    /// </summary>
    private void GetCustomizeGridColumns(HtmlDocument doc, HtmlNodeCollection columns)
    {
        // The table stays empty when there is no login info, so the Rows.Count check below skips
        // any change.
        var sqlQuery = new DataTable();

        var loginInfo = GetLoginInfo();
        if (loginInfo != null)
        {
            var sections = loginInfo.ConnectionSection;
            // ReSharper disable once StringLiteralTypo
            var classNameForm = ViewContext.HttpContext.Request.Path.ToStringEmpty().RemoveLeft(1);
            // Server, database and credentials come from the connection section deserialized from
            // the request header.
            var connectionString =
                "Data Source=" + sections.Server +
                ";initial catalog=" + sections.Database +
                ";user id=" + sections.User + ";password=" + sections.Password + ";";

            // The inner SELECT takes one header row matching form, grid and user, and the outer
            // one returns its detail rows. The aliases are the column names read in the loop
            // below.
            const string query = @"
                                     SELECT ColumnName = ColumnName_En,
                                            ColumnCaption = ColumnName_Fr,
                                            ColumnWidth,
                                            IsComma = IsKamaFromat,
                                            ColumnType,
                                            ColumnOrder
                                     FROM Gn_GridViewDetail 
                                     WHERE CodeHdr IN (
                                                        SELECT TOP 1 Code 
                                                        FROM Gn_GridView
                                                        WHERE ClassNameForm = @ClassNameForm
                                                        AND DbGridName = @DbGridName
                                                        AND UserCode = @UserCode
                                                      )";

            // SqlDataAdapter.Fill opens the closed connection itself and closes it again when it
            // finishes.
            var connection = new SqlConnection { ConnectionString = connectionString };
            var aptCustom = new SqlDataAdapter(query, connection);
            aptCustom.SelectCommand.Parameters.AddWithValue("@ClassNameForm", classNameForm.ToStringEmpty());
            aptCustom.SelectCommand.Parameters.AddWithValue("@DbGridName", Id.ToStringEmpty());
            aptCustom.SelectCommand.Parameters.AddWithValue("@UserCode", loginInfo.UserCode);
            aptCustom.Fill(sqlQuery);
        }

        // When saved rows exist, every markup column is removed and the rows alone define the
        // header.
        if (sqlQuery.Rows.Count > 0)
        {
            var tr = doc.DocumentNode.SelectSingleNode("thead //tr");
            tr.RemoveChildren(columns);

            // Each saved row becomes one td, appended in the order the query returns the rows.
            foreach (DataRow row in sqlQuery.Rows)
            {
                var td = doc.CreateElement("td");
                td.Attributes.Add("data-id", row["ColumnName"].ToStringEmpty());
                td.InnerHtml = row["ColumnCaption"].ToStringEmpty();

                string classType = null;
                if (SortByFields.IsNotEmpty())
                {
                    // The match uses the first space-separated word of each sort entry,
                    // case-insensitively. For example, with SortByFields "Name desc,Code", a row
                    // "name" gets arrow-down and a row "code" gets arrow-up.
                    var sortByRow = SortByFields.ToStringEmpty().Split(',').FirstOrDefault(x =>
                        x.Split(' ')[0].ToLower() == row["ColumnName"].ToStringEmpty().ToLower());

                    if (sortByRow.IsNotEmpty())
                        classType = sortByRow.EndsWith("desc") ? "arrow-down" : "arrow-up";
                }

                if (row["IsComma"].ToBool())
                    td.Attributes.Add("data-mask", "price");

                if (row["ColumnType"].ToStringEmpty().ToLower() == "image")
                    td.Attributes.Add("data-type", "image");

                // A width of 150 produces "min-width:150px;width:150px;", which the width parsing
                // above would read back as 150.
                if (row["ColumnWidth"].IsNotEmpty())
                    td.Attributes.Add("style",
                        $"min-width:{row["ColumnWidth"]}px;width:{row["ColumnWidth"]}px;");

                if (classType.IsNotEmpty())
                    td.Attributes.Add("class", classType);

                tr.AppendChild(td);
            }
        }
    }

    /// <summary>
    /// A result is returned only when the X-User-Token header holds text starting with "{" and the
    /// request has a form content type; otherwise null disables left-to-right detection and column
    /// customization.
    /// </summary>
    private ConnectionLoginInfo GetLoginInfo()
    {
        string userToken = ViewContext.HttpContext.Request.Headers["X-User-Token"].ToStringEmpty();
        if (userToken.IsNotEmpty() && userToken.StartsWith("{") && ViewContext.HttpContext.Request.HasFormContentType)
            return JsonSerializer.Deserialize<ConnectionLoginInfo>(userToken);

        return null;
    }
}

/// <summary>
/// تگ هلپر منوی کلیک راست گرید
/// </summary>
[HtmlTargetElement("dropdownMenu", ParentTag = "gridView")]
public class GridViewDropdownMenu : TagHelper
{
    /// <summary>
    /// Renders the right-click menu as a hidden div.dropdown-menu and wraps the menu items in a ul.
    /// </summary>
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "div";
        output.Attributes.RemoveAll("style");
        output.Attributes.RemoveAll("class");
        output.Attributes.SetAttribute("class", "dropdown-menu");
        output.Attributes.SetAttribute("hidden", "hidden");

        // خواندن فرزندان کوئری
        var content = (await output.GetChildContentAsync()).GetContent();

        output.Content.SetHtmlContent("<ul>" + content + "</ul>");
    }
}

/// <summary>
/// تگ هلپر منو در کلیک راست گرید
/// </summary>
[HtmlTargetElement("menu", ParentTag = "dropdownMenu")]
public class GridViewMenu : TagHelper
{
    public string Caption { get; set; }

    public string Icon { get; set; }

    public string Class { get; set; }

    /// <summary>
    /// Each item becomes an li holding an anchor with the icon image and the caption, both inserted
    /// as given; the class is set only when supplied.
    /// </summary>
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "li";
        output.Attributes.RemoveAll("style");
        output.Attributes.RemoveAll("class");
        if (Class.IsNotEmpty()) output.Attributes.SetAttribute("class", Class);

        output.Content.SetHtmlContent($"<a><img src='{Icon}' />{Caption}</a>");
    }
}

/// <summary>
/// تگ هلپر گروه ستون های جدول
/// </summary>
[HtmlTargetElement("columns", ParentTag = "gridView")]
public class GridViewColumns : TagHelper
{
    /// <summary>
    /// Wraps all column cells in one tr inside the thead, which is the shape GridView's XPath
    /// expects.
    /// </summary>
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "thead";
        output.Attributes.RemoveAll("style");
        output.Attributes.RemoveAll("class");

        var content = (await output.GetChildContentAsync()).GetContent().ToStringEmpty();
        output.Content.SetHtmlContent("<tr>" + content + "</tr>");
    }
}

/// <summary>
/// تگ هلپر ستون های جدول
/// </summary>
[HtmlTargetElement("column", ParentTag = "columns")]
public class GridViewColumn : TagHelper
{
    public string Name { get; set; }

    public string Caption { get; set; }

    public int Width { get; set; }

    public bool Hidden { get; set; }

    public string HeaderGroup { get; set; }

    public ColumnMask Mask { get; set; } = ColumnMask.None;

    public ColumnType Type { get; set; } = ColumnType.String;

    public TextAlign TextAlign { get; set; } = TextAlign.Left;

    public bool Addable { get; set; } = false;

    /// <summary>
    /// Produces one header cell whose attributes GridView later reads back to build its column
    /// lists.
    /// </summary>
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        // Both values come from GridView, which adds them to the tag context before rendering its
        // children.
        var toLowerCase = context.Items["ToLowerCase"].ToBool();
        var sortByFields = context.Items["SortByFields"].ToStringEmpty();

        string classType = null;
        if (sortByFields.IsNotEmpty())
        {
            // The name is compared in lower case, so the arrow class is found whether or not
            // data-id is lower-cased below.
            var sortByRow =
                sortByFields.ToStringEmpty().Split(',').FirstOrDefault(x =>
                    x.Split(' ')[0].ToLower() == Name.ToLower());

            if (sortByRow.IsNotEmpty())
                classType = sortByRow.EndsWith("desc") ? "arrow-down" : "arrow-up";
        }

        output.TagName = "td";
        output.Attributes.RemoveAll("style");
        output.Attributes.RemoveAll("class");
        // data-id is the column key the parent collects; with ToLowerCase it is lower-cased, e.g.
        // "UserName" becomes "username".
        output.Attributes.SetAttribute("data-id", toLowerCase ? Name.ToLower() : Name);
        if (Hidden) output.Attributes.SetAttribute("hidden", "hidden");
        // Any mask other than Number is written as "price", so GridView adds that column to its
        // comma list.
        if (Mask != ColumnMask.None)
            output.Attributes.SetAttribute("data-mask", Mask == ColumnMask.Number ? "num" : "price");
        // Non-string types are written as the lower-cased enum member name, which GridView
        // compares with "image".
        if (Type != ColumnType.String)
            output.Attributes.SetAttribute("data-type", Type.ToString().ToLower());
        if (TextAlign != TextAlign.Left)
            output.Attributes.SetAttribute("data-align", TextAlign.ToString().ToLower());
        if (HeaderGroup.IsNotEmpty()) output.Attributes.SetAttribute("data-group", HeaderGroup);
        if (Addable) output.Attributes.SetAttribute("data-addable", 1);
        if (classType.IsNotEmpty())
            output.Attributes.SetAttribute("class", classType);
        // The width is always written, so an unset Width gives 0px. The space before "width:" does
        // not matter, because GridView finds that part with Contains.
        output.Attributes.SetAttribute("style", "min-width:" + Width + "px; width:" + Width + "px;");

        output.Content.SetHtmlContent(Caption);
    }
}

/// <summary>
/// تگ هلپر قالب ویرایش گرید
/// </summary>
[HtmlTargetElement("editTemplate", ParentTag = "gridView")]
public class GridViewEditTemplate : TagHelper
{
    [ViewContext] public ViewContext ViewContext { get; set; }

    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        // The parent reads this flag after its children render and removes it afterwards; it makes
        // the grid editable and forces offline paging.
        ViewContext.HttpContext.Items.Add("GridViewEditable", true);
        output.TagName = "tbody";
        output.Attributes.RemoveAll("style");
        output.Attributes.RemoveAll("class");

        var content = (await output.GetChildContentAsync()).GetContent();
        // The edit cells go in one row with class row-edit, and GridView then adds no empty tbody
        // of its own.
        output.Content.SetHtmlContent("<tr class='row-edit'>" + content + "</tr>");
    }
}

/// <summary>
/// تگ هلپر برای آیتم های قابل ویرایش داخل ویرایش گرید
/// </summary>
[HtmlTargetElement("template", ParentTag = "editTemplate")]
public class GridViewTemplate : TagHelper
{
    public bool Disabled { get; set; }

    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "td";
        output.Attributes.RemoveAll("style");
        output.Attributes.RemoveAll("class");

        // Disabled marks the edit cell with a disabled attribute; its child content is passed
        // through as it is.
        if (Disabled) output.Attributes.SetAttribute("disabled", "disabled");

        var content = (await output.GetChildContentAsync()).GetContent();
        output.Content.SetHtmlContent(content);
    }
}

/// <summary>
/// تگ هلپر گروه دکمه های جدول
/// </summary>
[HtmlTargetElement("buttons", ParentTag = "gridView")]
public class GridViewButtons : TagHelper
{
    /// <summary>
    /// Renders the grid's buttons in a hidden div.buttons, which ends up inside the grid's table
    /// markup.
    /// </summary>
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "div";
        output.Attributes.RemoveAll("style");
        output.Attributes.RemoveAll("class");
        output.Attributes.SetAttribute("class", "buttons");
        output.Attributes.SetAttribute("hidden", "hidden");

        var content = (await output.GetChildContentAsync()).GetContent();
        output.Content.SetHtmlContent(content);
    }
}

/// <summary>
/// تگ هلپر دکمه های جدول
/// </summary>
[HtmlTargetElement("containerButton", ParentTag = "buttons")]
public class GridViewButton : TagHelper
{
    public override async Task ProcessAsync(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "div";

        output.Attributes.TryGetAttribute("class", out var className);

        // The class given in markup is kept after "container-button"; with no class the value is
        // "container-button " with a trailing space.
        output.Attributes.SetAttribute("class", "container-button " + className?.Value);
        // خواندن فرزندان کوئری
        var content = (await output.GetChildContentAsync()).GetContent();
        output.Content.SetHtmlContent(content);
    }
}

/// <summary>
/// تگ هلپر رویداد های جدول
/// </summary>
[HtmlTargetElement("clientSideEvents", ParentTag = "gridView")]
public class GridViewEvents : TagHelper
{
    public string RowChanged { get; set; }

    public string DblClick { get; set; }

    public string SelectedChanged { get; set; }

    public string AfterLoaded { get; set; }

    public string DragRowChanged { get; set; }

    public string ExportClick { get; set; }
    
    public string ExpandChanged { get; set; }

    public string CustomizeFieldClick { get; set; }

    /// <summary>
    /// Only supplied handlers become attributes, and each "on..." attribute name becomes the method
    /// name GridView calls on the grid's builder variable.
    /// </summary>
    public override void Process(TagHelperContext context, TagHelperOutput output)
    {
        output.TagName = "div";
        output.Attributes.RemoveAll("style");
        output.Attributes.RemoveAll("class");
        output.Attributes.SetAttribute("class", "events");

        if (RowChanged.IsNotEmpty()) output.Attributes.SetAttribute("onRowChanged", RowChanged);

        if (DblClick.IsNotEmpty()) output.Attributes.SetAttribute("onDblClick", DblClick);

        if (SelectedChanged.IsNotEmpty()) output.Attributes.SetAttribute("onSelectedChanged", SelectedChanged);

        if (AfterLoaded.IsNotEmpty()) output.Attributes.SetAttribute("onAfterLoaded", AfterLoaded);

        if (DragRowChanged.IsNotEmpty()) output.Attributes.SetAttribute("onDragRowChanged", DragRowChanged);

        if (ExportClick.IsNotEmpty()) output.Attributes.SetAttribute("onExportClick", ExportClick);
        
        if (ExpandChanged.IsNotEmpty()) output.Attributes.SetAttribute("onExpandChanged", ExpandChanged);

        if (CustomizeFieldClick.IsNotEmpty()) output.Attributes.SetAttribute("onCustomizeFieldClick", CustomizeFieldClick);
    }
}

/// <summary>
/// Holds the login data deserialized from the request header, which supplies the database
/// connection, the user code and the language.
/// </summary>
public class ConnectionLoginInfo
{
    public ConnectionSectionModel ConnectionSection { get; set; }
        
    public int UserCode { get; set; }
         
    public string Language { get; set; }
        
    /// <summary>
    /// True for any language other than the two listed codes, including a null language.
    /// </summary>
    public bool IsLeftToRight => Language != "fa" && Language != "ar";
}
