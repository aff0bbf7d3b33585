/*
 * Renders a `comboBox` tag as a dropdown lookup control. Items are read by reflection from the
 * `For` collection, using the property names in `FieldValue` and `FieldText`. Selected items are
 * taken from `DefaultValue`: a comma list in checkbox mode, or one code (else `SelectedIndex`) in
 * single mode. The chosen codes and names are then written back into `DefaultValue` and
 * `DefaultText` before the markup is emitted. A `StringBuilder` kept in `HttpContext.Items` under
 * "ScriptBuilder" is shared by every tag in the same request, and each control appends its own
 * `lookupBuilder` call to it.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.TagHelpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;

namespace Utils
{
    [HtmlTargetElement("comboBox")]
    public class ComboBox : TagHelper
    {
        [ViewContext]
        public ViewContext ViewContext { get; set; }

        public string Id { get; set; }

        /// <summary>
        /// Adds `data-online='true'` to the control div when set.
        /// </summary>
        public bool Online { get; set; }

        /// <summary>
        /// Adds `data-required='true'` and suppresses the empty "no selection" row.
        /// </summary>
        public bool Required { get; set; }

        public string FieldName { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// Prefixes each item's name with its code and adds `data-lookup='true'` to the control.
        /// </summary>
        public bool TextWithCode { get; set; }

        /// <summary>
        /// In checkbox mode, a comma-separated list of codes, where "-1000" selects every item;
        /// otherwise a single code. It is overwritten with the codes actually matched when items
        /// are built.
        /// </summary>
        public string DefaultValue { get; set; }

        public string DefaultText { get; set; }

        public string OnSelected { get; set; }

        public bool HasCheckBox { get; set; }

        public bool HasSelectAll { get; set; }

        /// <summary>
        /// Property names looked up by reflection on each item; a property the item lacks gives an
        /// empty code or name.
        /// </summary>
        public string FieldText { get; set; } = "Name";

        public string FieldValue { get; set; } = "Code";

        /// <summary>
        /// Used only in single-select mode when `DefaultValue` is empty; the default of -1 matches
        /// no index, so nothing is preselected.
        /// </summary>
        public int SelectedIndex { get; set; } = -1;

        public object For { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Addable { get; set; }

        public string AddOnClick { get; set; }

        public int Tabindex { get; set; }

        /// <summary>
        /// With `Required` false, controls whether the empty-code "no selection" row is offered.
        /// </summary>
        public bool AddedEmpty { get; set; } = true;

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            #region ScriptBuilder
            // The builder is created once per request and reused by later tags, so scripts from
            // all controls on the page accumulate in one place.
            if (ViewContext.HttpContext.Items["ScriptBuilder"] == null)
            {
                ViewContext.HttpContext.Items.Add("ScriptBuilder", new StringBuilder());
            }

            var script = ViewContext.HttpContext.Items["ScriptBuilder"] as StringBuilder;
            #endregion

            output.TagName = "div";
            output.Attributes.SetAttribute("style", "width:100%;height:32px;");

            // Keeps any class the caller set, placed after `has-float-label`.
            var currentClass = output.Attributes["class"]?.Value;
            output.Attributes.SetAttribute("class", "has-float-label " + currentClass.ToStringEmpty());

            var items = new StringBuilder();
            long recordCount = 0;

            var pathBase = ViewContext.HttpContext?.Request.PathBase.Value.ToStringEmpty();
            pathBase = pathBase.EndsWith("/") ? pathBase : pathBase + "/";

            // Only a non-empty ICollection produces items. Any other For value, or an empty one,
            // leaves DefaultValue and DefaultText as the caller passed them, and recordCount stays 0.
            if (For is ICollection collection && collection != null && collection.Count > 0)
            {
                // Collect the names and codes of the selected items; in checkbox mode they are
                // comma-joined.
                string text = "";
                string value = "";

                // `OfType<object>` leaves null elements out of `records`.
                var records = collection.OfType<object>().ToList();
                // A positive __Rc on the first item is used as the total record count, which may
                // be larger than the rows sent for paging; otherwise recordCount is the collection size,
                // e.g. 20 items and no __Rc give 20.
                recordCount = records[0].GetType().GetProperty("__Rc") != null && records[0].GetType().GetProperty("__Rc").GetValue(records[0]).ToLong(-1) > 0 ? records[0].GetType().GetProperty("__Rc").GetValue(records[0]).ToLong(-1) : collection.Count;

                for (int i = 0; i < records.Count; i++)
                {
                    var isSelected = false;

                    // The property is looked up on each item's own runtime type, so items of
                    // different types in one collection are each read by their own properties.
                    var code = records[i].GetType().GetProperty(FieldValue)?.GetValue(records[i]).ToStringEmpty() ?? "";
                    var name = records[i].GetType().GetProperty(FieldText)?.GetValue(records[i]).ToStringEmpty() ?? "";

                    if (HasCheckBox)
                    {
                        // Example: `DefaultValue` "3,7" with item codes 1, 3 and 7 selects the
                        // last two, giving value "3,7" and the matching names in list order.
                        if (DefaultValue == "-1000" || (DefaultValue?.Split(",").Contains(code) ?? false))
                        {
                            isSelected = true;

                            text += (text.Length > 0 ? "," : "") + name;
                            value += (value.Length > 0 ? "," : "") + code;
                        }

                    }
                    else
                    {
                        // A match on `DefaultValue` overwrites any earlier one, so with duplicate
                        // codes the last matching item supplies the text.
                        if ((DefaultValue.IsNotEmpty() && code == DefaultValue) || (DefaultValue.IsEmpty() && i == SelectedIndex))
                        {
                            isSelected = true;

                            text = name;
                            value = code;
                        }
                    }

                    // Code and name are HTML-encoded before being placed in attributes and text.
                    var encodedCode = WebUtility.HtmlEncode(code);
                    var encodedName = WebUtility.HtmlEncode(name);

                    // Single-select marks the chosen row with class `active`; checkbox mode marks
                    // it with a checked box instead.
                    items.Append("<li data-code='" + encodedCode + "'" + (isSelected && HasCheckBox.Not() ? " class='active'" : "") + ">" + (HasCheckBox ? "<input type='checkbox' " + (isSelected ? " checked='checked' " : "") + "class='checkbox-control'>" : "") + (TextWithCode ? encodedCode + " " : "") + encodedName + "</li>");
                }

                // Codes in `DefaultValue` with no matching item are dropped here, and "-1000" is
                // replaced by the full comma list of codes.
                DefaultValue = value;
                DefaultText = text;
            }

            // The select-all row is built only for multi-select with HasSelectAll, and it starts
            // checked when the number of selected codes equals recordCount. Otherwise the add link and the
            // "no selection" row (not required and AddedEmpty) are offered instead.
            output.Content.AppendHtml($@"<div id='{Id}' class='system-lookup-control{(HasCheckBox ? " hasCheckbox" : "")} tag-helper' data-value='{WebUtility.HtmlEncode(DefaultValue)}'{(Online ? " data-online='true'" : "")}{(Required ? " data-required='true'" : "")}{(OnSelected.IsNotEmpty() ? " onselected=" + OnSelected : "")}{(FieldName.IsNotEmpty() ? " data-id=" + FieldName : "")}{(TextWithCode ? " data-lookup='true'" : "")} data-field-text='{FieldText}' data-field-value='{FieldValue}' tabindex='{Tabindex}'  style='width:100%;'>
                                                <button class='lookup-button' data-toggle='dropdown' type='button' {(Enabled.Not() ? "disabled='disabled'" : "")}>
                                                    <span class='text'>{(DefaultText.IsNotEmpty() ? WebUtility.HtmlEncode(DefaultText) : "")}</span>
                                                    <span class='lookup-close' hidden='hidden'></span>
                                                    <div class='caret-container'>
                                                        <span class='lookup-caret'></span>
                                                    </div>
                                                </button>
                                                <div class='dropdown-menu' id='{Id}_dropdown'>
                                                    <div class='has-float-label'>
                                                        <span>{Caption}</span>
                                                        <input class='text-control' type='text' autocomplete='off' placeholder='جستجو...' {(Enabled.Not() ? "disabled='disabled'" : "")}/>
                                                    </div>
                                                    <ul>
                                                        <li class='loading'><img src='{pathBase}img/loading.gif'></li>
                                                        {(HasCheckBox && HasSelectAll ? "<li data-code='-1000'><input type='checkbox' class='checkbox-control' " + (recordCount == DefaultValue?.Split(",").Length ? " checked='checked'" : "") + " />انتخاب همه</li>" : ((Addable && AddOnClick.IsNotEmpty() ? "<li onClick='" + AddOnClick + "'><a style='color: #0d6efd;text-decoration: underline;'>افزودن + </a></li>" : "")) + (Required.Not() && AddedEmpty ? "<li data-code=''>بدون انتخاب</li>" : ""))}
                                                        {items}
                                                    </ul>
                                                   {(HasCheckBox.Not() ? $@"<div class='lookup-status'>
                                                        <span class='record-count'>{recordCount}</span>
                                                        رکورد   
                                                    </div>" : "")}
                                                </div>
                                             </div>
                                         ");
            // The caption label follows the control inside the float-label wrapper.
            output.Content.AppendHtml($@"<span id='lbl_{Id}' style='display:inline-block;'>{Caption}</span>");

            // Queues the client-side initializer for this control by its `Id`.
            script?.Append($"$('#{Id}').lookupBuilder(true);");
        }
    }
}
