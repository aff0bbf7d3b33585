/*
 * Provides helpers for reports and scheduled user tasks: Excel export with column captions read
 * from the XML documentation file of a model's assembly, @@Name placeholder substitution in
 * message templates, conversion of task conditions into a SQL WHERE clause, and Persian-calendar
 * dates. The instance methods depend on the injected translator for captions, the HTTP context for
 * the path base of download links and the web root for where files go; the others are static.
 * ExportExcel gets captions through GetColumnNames and GetElementName, and ConvertConditionToSql
 * quotes values through the private helpers at the end.
 */
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using RENNOTIA.Valtelix.Domain.Enums.General;
using Utils;

namespace RENNOTIA.Valtelix.Application.Utils
{
    public class Tools
    {
        private readonly ITranslate _translate;
        private readonly IHttpContextAccessor _httpContextAccessor;
        /// <summary>
        /// The web root, where exported files are written so that they can be downloaded.
        /// </summary>
        private readonly string _webRootPath;

        public Tools(ITranslate translate, IHttpContextAccessor httpContextAccessor, IWebHostEnvironment hostingEnvironment)
        {
            _translate = translate;
            _httpContextAccessor = httpContextAccessor;
            // With no hosting environment this stays null, and ExportExcel then writes to a
            // relative temp_attachment folder.
            _webRootPath = hostingEnvironment?.WebRootPath;
        }

        /// <summary>
        /// Maps each public property name to its caption. XDocument.Load throws when &lt;assembly
        /// name&gt;.xml is not in the base directory, which is why ExportExcel checks for that file
        /// first.
        /// </summary>
        public Dictionary<string, string> GetColumnNames(Type type)
        {
            var properties = type.GetProperties();
            var xmlFilePath = type.Assembly.GetName().Name;
            var xmlElementNames = XDocument.Load(Path.Combine(AppContext.BaseDirectory, xmlFilePath + ".xml")).Document.Root.DescendantNodes().OfType<XElement>();

            var result = new Dictionary<string, string>();
            foreach (var property in properties)
            {
                result.Add(property.Name, GetElementName(property, xmlElementNames));
            }

            return result;
        }

        /// <summary>
        /// Returns the first and last day of the Persian month of a yyyy/MM/dd date: months 1–6 end
        /// on day 31, months 7–11 on day 30, and month 12 on day 30 in a leap year, else 29. E.g.
        /// 1403/08/15 is month 8, giving 1403/08/01 to 1403/08/30.
        /// </summary>
        public static (DateTime dateFrom, DateTime dateTo) GetDateOfMonth(string dateLocal)
        {
            DateTime dateTo;
            PersianCalendar pc = new PersianCalendar();
            var month = dateLocal.Split("/")[1].ToInt();
            var day = "30";
            if (month < 7)
                day = "31";
            else if (month == 12)
            {
                if (pc.IsLeapYear(dateLocal.Split("/")[0].ToInt()))
                    day = "30";
                else
                    day = "29";
            }
            // The last two characters, the day, are swapped for 01 and for the last day; .Value
            // throws if GetDateTime cannot read the result.
            var dateFrom = (global::Utils.TextExtensions.RemoveRight(dateLocal, 2) + "01").GetDateTime().Value;
            dateTo = (global::Utils.TextExtensions.RemoveRight(dateLocal, 2) + day).GetDateTime().Value;
            return (dateFrom, dateTo);
        }

        /// <summary>
        /// Writes the rows to an Excel file under the web root's temp_attachment folder and returns
        /// the address to download it from. columns (property names separated by ",") gives the
        /// columns and their order; with none, every property is written. The headers are the
        /// captions from the documentation of T's properties when that file is beside the
        /// assembly, else the property names. addRowNumber puts a row-number column first.
        /// </summary>
        public string ExportExcel<T>(IEnumerable<T> list, string columns, bool addRowNumber = false)
        {
            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.CanRead && x.GetIndexParameters().Length == 0)
                .ToList();
            // Requested names match case-insensitively, unknown ones are dropped, and repeats are
            // kept once in first-seen order, so " name, Code,Bogus,NAME" exports Name then Code.
            var names = columns.IsEmpty()
                ? properties.Select(x => x.Name).ToList()
                : columns.Split(',').Select(x => x.Trim()).Where(x => x.IsNotEmpty()).ToList();
            var exported = names
                .Select(name => properties.FirstOrDefault(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                .Where(x => x != null)
                .Distinct()
                .ToList();

            var documentation = Path.Combine(AppContext.BaseDirectory, typeof(T).Assembly.GetName().Name + ".xml");
            var captions = File.Exists(documentation) ? GetColumnNames(typeof(T)) : new Dictionary<string, string>();

            var table = new System.Data.DataTable();
            foreach (var property in exported)
            {
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // Values the sheet cannot hold as they are (enums, lists, other objects) are written
                // as text.
                var isPlain = type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan);
                // char also goes to a text column; text columns are filled with each value's
                // ToString.
                table.Columns.Add(property.Name, isPlain && type != typeof(char) ? type : typeof(string));
            }

            foreach (var item in list ?? [])
            {
                var row = table.NewRow();
                foreach (var property in exported)
                {
                    var value = property.GetValue(item);
                    // A DataRow needs DBNull, not null, for an empty cell.
                    row[property.Name] = value == null ? DBNull.Value : table.Columns[property.Name].DataType == typeof(string) ? value.ToString() : value;
                }
                table.Rows.Add(row);
            }

            var fileName = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20) + ".xlsx";
            var path = (_httpContextAccessor?.HttpContext?.Request.PathBase.Value).ToStringEmpty();
            var baseUrl = path.EndsWith("/") ? path : path + "/";
            var excelFile = Path.Combine(_webRootPath ?? "", "temp_attachment", fileName);

            table.ExportExcel(excelFile,
                exported.Select(x => x.Name).Join(","),
                exported.Select(x => captions.TryGetValue(x.Name, out var caption) && caption.IsNotEmpty() ? caption.Replace(",", " ") : x.Name).Join(","),
                null, addRowNumber);

            return $"{baseUrl}temp_attachment/{fileName}";
        }

        public static string ReplaceMessage(string message, object model)
        {
            var properties = model.GetType().GetProperties();
            foreach (var property in properties)
            {
                message = message.Replace("@@" + property.Name, property.GetValue(model).ToStringEmpty());
            }
            foreach (Match match in Regex.Matches(message, @"(?<!\w)@@\w+"))
            {
                message = message.Replace(match.Value, "");
            }
            return message;
        }

        /// <summary>
        /// Does the same substitution keyed by dictionary keys, matched case-sensitively because
        /// string.Replace is ordinal.
        /// </summary>
        public static string ReplaceMessage(string message, Dictionary<string, object> model)
        {
            foreach (var key in model.Keys)
            {
                message = message.Replace("@@" + key, model[key].ToStringEmpty());
            }
            foreach (Match match in Regex.Matches(message, @"(?<!\w)@@\w+"))
            {
                message = message.Replace(match.Value, "");
            }
            return message;
        }

        /// <summary>
        /// Builds a WHERE clause that ANDs every condition. It starts with 1 = 1 so each condition
        /// can follow " AND "; a null list returns just that prefix, which matches every row.
        /// </summary>
        public static string ConvertConditionToSql(IEnumerable<UserTaskConditionNewDto> conditions)
        {
            var query = "WHERE 1 = 1 ";
            if (conditions == null)
                return query;
            foreach (var item in conditions)
            {
                query += " AND ";
                var fieldName = item.FieldName;
                var opr1 = item.OperandValue1;
                var opr2 = item.OperandValue2;
                // Numeric fields are cast to decimal(25,4), and operands are parsed in invariant
                // culture with thousands separators allowed, while unreadable numbers become NULL.
                // E.g. Price, GreaterThan, "1,500.5" appends CAST([Price] as decimal(25,4)) >
                // 1500.5.
                if (item.FieldType == UserTaskFieldType.Numeric)
                {
                    fieldName = "CAST([" + EscapeSqlIdentifier(item.FieldName) + "] as decimal(25,4))";
                    opr1 = ToSqlNumber(opr1);
                    opr2 = ToSqlNumber(opr2);
                }
                // Text operands become N'…' literals with single quotes doubled, so they compare
                // as Unicode strings.
                if (item.FieldType == UserTaskFieldType.String)
                {
                    fieldName = "CAST([" + EscapeSqlIdentifier(item.FieldName) + "] as nvarchar(max))";
                    opr1 = "N'" + EscapeSqlText(item.OperandValue1) + "'";
                    opr2 = "N'" + EscapeSqlText(item.OperandValue2) + "'";
                }

                if (item.FieldType == UserTaskFieldType.Date)
                {
                    fieldName = "CAST([" + EscapeSqlIdentifier(item.FieldName) + "] as date)";
                    // A date that cannot be parsed becomes NULL, so the comparison matches no
                    // rows.
                    opr1 = opr1.GetSystemDate()?.GetSystemDateToSql() ?? "NULL";
                    opr2 = opr2.GetSystemDate()?.GetSystemDateToSql() ?? "NULL";
                }

                if (item.Operator == ConditionOperator.Equal)
                {
                    query += $"{fieldName} = {opr1}";
                    continue;
                }
                if (item.Operator == ConditionOperator.NotEqual)
                {
                    query += $"{fieldName} != {opr1}";
                    continue;
                }
                if (item.Operator == ConditionOperator.GreaterThan)
                {
                    query += $"{fieldName} > {opr1}";
                    continue;
                }
                if (item.Operator == ConditionOperator.GreaterThanEqual)
                {
                    query += $"{fieldName} >= {opr1}";
                    continue;
                }
                if (item.Operator == ConditionOperator.LessThan)
                {
                    query += $"{fieldName} < {opr1}";
                    continue;
                }
                if (item.Operator == ConditionOperator.LessThanEqual)
                {
                    query += $"{fieldName} <= {opr1}";
                    continue;
                }
                // Like and NotLike wrap the first operand in % for a contains match, quoted the
                // same way whatever the field type.
                if (item.Operator == ConditionOperator.Like)
                {
                    query += $"{fieldName} like N'%{EscapeSqlText(item.OperandValue1)}%'";
                    continue;
                }
                if (item.Operator == ConditionOperator.NotLike)
                {
                    query += $"{fieldName} not like N'%{EscapeSqlText(item.OperandValue1)}%'";
                    continue;
                }
                // Between is inclusive in SQL, and it is the only operator here that uses the
                // second operand.
                if (item.Operator == ConditionOperator.Between)
                {
                    query += $"{fieldName} between {opr1} AND {opr2}";
                    continue;
                }
            }
            return query;
        }

        /// <summary>
        /// The Shamsi (Persian calendar) date of the given time as yyyy/MM/dd, e.g. 1403/01/15.
        /// </summary>
        public static string GetShamsiDate(DateTime date)
        {
            return date.GetPersianDate();
        }

        public static string GetSystemNameFa(SystemModule subSystem)
        {
            return subSystem switch
            {
                SystemModule.Accounting => "حسابداری",
                SystemModule.Sale => "خرید وفروش",
                SystemModule.Treasury => "خزانه",
                SystemModule.WareHouse => "انبار",
                SystemModule.Salary => "حقوق دستمزد",
                SystemModule.Production => "تولید",
                SystemModule.Amval => "اموال",
                _ => "حسابداری",
            };
        }

        #region private methods

        /// <summary>
        /// Finds the documentation entry whose name ends with the declaring type's full name plus
        /// the property name, e.g. P:N.Order.Code for Order.Code. The entry's text before its first
        /// ':' goes to the translator; without an entry the property name is returned.
        /// </summary>
        private string GetElementName(PropertyInfo propertyInfo, IEnumerable<XElement> elements)
        {
            var memberPath = propertyInfo.DeclaringType.FullName + "." + propertyInfo.Name;

            var element = elements.FirstOrDefault(x => x.Attribute("name").IsNotEmpty() && x.Attribute("name").Value.EndsWith(memberPath));
            if (element == null)
                return propertyInfo.Name;

            return _translate.GetValue(element.Value.Replace("\n", "").Trim().Split(':')[0]);
        }

        /// <summary>
        /// Doubles ] so the name fits inside [...], e.g. a]b becomes [a]]b].
        /// </summary>
        private static string EscapeSqlIdentifier(string value) => value?.Replace("]", "]]");

        /// <summary>
        /// Doubles single quotes for use inside N'...', e.g. it's becomes it''s.
        /// </summary>
        private static string EscapeSqlText(string value) => value?.Replace("'", "''");

        /// <summary>
        /// Normalizes a number to invariant form, or to the SQL keyword NULL: "1,200" becomes 1200
        /// and "abc" becomes NULL.
        /// </summary>
        private static string ToSqlNumber(string value) =>
            decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var number)
                ? number.ToString(CultureInfo.InvariantCulture)
                : "NULL";

        #endregion
    }
}
