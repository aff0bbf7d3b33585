/*
 * Data-access methods for alarms, database statistics, shop login checks and customers, all built
 * as SQL text and run through RepositoryServices on connections from GetConnection or
 * ConnectionManager. Alarm methods count, raise, list, delete and mark alarms. Customer methods
 * build grid filter and sort strings for paged lists, load a single customer or their price lists
 * and turnover, and validate input. InsertCustomerAsync validates every customer first, then
 * creates or updates each one's tafsil account through AccountingServices before writing the
 * customer row. All of those writes share one connection inside one TransactionScope.
 */
using SignalR;
using Newtonsoft.Json.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Claims;
using RENNOTIA.Valtelix.UI.Dal;
using RENNOTIA.Valtelix.UI.Utils;
using Utils;
using MediatR;
using RENNOTIA.Valtelix.Domain.Entities;
using System.Net.Mail;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Utils.Security;
using RENNOTIA.Valtelix.UI.Utils.Http;
using RENNOTIA.Shared.WebUtils;
using System.Management;
using Microsoft.Data.SqlClient;
using System.Data;
using RENNOTIA.Shared.Common;
using System.Xml.XPath;
using System.Xml.Schema;
using RENNOTIA.Valtelix.UI.Dal.Keysun;
using RENNOTIA.Valtelix.UI.Utils.Common;
using RENNOTIA.Valtelix.UI.Utils.Exceptions;
using RENNOTIA.Valtelix.UI.Utils.Talroza;
using RENNOTIA.Shared.Kernel;
using static RENNOTIA.Valtelix.UI.Utils.EnumManager;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Shared.Kernel.Talroza;
using RENNOTIA.Valtelix.Application.Features.General.Role.Queries;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Primitives;
using System.Transactions;
using RENNOTIA.Valtelix.UI.Utils.Tax;
using ClosedXML.Excel;
using System.Text;
using RENNOTIA.Valtelix.Application.Features.General.Query;
using System.Security.Cryptography;
using RENNOTIA.Valtelix.UI.Dal.Tax.Model;
using NReco.PdfGenerator;
using AutoMapper.Execution;
using System.ComponentModel.Design;
using RENNOTIA.Valtelix.Application.Features.Note.Query;

namespace RENNOTIA.Valtelix.UI.Dal
{
    public partial class GeneralServices: BaseService
    {
        /// <summary>
        /// Returns false only when no active Gn_Alarmer row with Code 2 exists. Otherwise it
        /// returns true, whether or not any product rows were found and inserted.
        /// </summary>
        public async Task<bool> InsertProductOrderCountAlarmAsync()
        {
            string sqlCommand;
            sqlCommand = @"
                SELECT COUNT(*) 
                  FROM Gn_Alarmer WITH(NOLOCK) 
                 WHERE Code = 2 AND IsActive = 1
            ";

            long count = (await RepositoryServices.RunGetSqlResultAsync(GetConnection(), sqlCommand))
                .ToLong(-1);

            // Only a count of exactly zero stops here. Any other value, including one that failed
            // to convert, goes on to the product query.
            if (count == 0)
                return false;

            // Only run the heavy query when it is enabled
            sqlCommand = $@"
                SELECT StoreCode
                      ,ProductName = ISNULL(Pa.Name,Ka.Name)
                      ,ProductCode = ka.Code
                      ,ProductId = Ka.Shenaseh + ISNULL('-' + CAST(Pa.Code as varchar), '')
                      ,RemainCount = Tedad
                      ,OrderCountAlarm = ISNULL(Pa.OrderCountAlarm,Sefaresh_Max)
                  FROM Kala Ka
                 INNER JOIN ( 
                             SELECT Tedad = ISNULL(SUM(ZaribTabdil*Qty),0)
                                   ,ProductCode = Ka.Code
                                   ,StoreCode = Code_Anbar
                                   ,PropertyCode = Pa.Code
			                   FROM Kala Ka    
                               LEFT JOIN An_PartProperty Pa On Pa.Codekala=Ka.Code
			                   LEFT JOIN v_RizFactorLight Fa ON Fa.Code_kala = Ka.Code 
                                                            AND ISNULL(Fa.CodePartProperty,0) = ISNULL(Pa.Code,0)
                                                            AND StateMojodi>0 
                                                            AND Fa.SalMali = {LoginInfo.CurrentYear}
			                   LEFT JOIN Kala_Unit Un ON Un.Code = Ka.Unit               
			                   INNER JOIN Anbar An ON An.Code = Fa.Code_Anbar               
			                  WHERE ISNULL(Pa.OrderCountAlarm,Ka.Sefaresh_Max)>0               
			                  GROUP BY Ka.Code, Code_Anbar, Pa.Code
                            ) T ON T.ProductCode = ka.Code 
                  LEFT JOIN An_PartProperty Pa ON Pa.Code = T.PropertyCode
                 WHERE ISNULL(Pa.OrderCountAlarm,Sefaresh_Max) >= T.tedad
            ";

            // The inner query sums ZaribTabdil*Qty per product, part property and store over
            // stock-affecting rows (StateMojodi>0) of the current fiscal year. The inner join to
            // Anbar drops products that have no such rows. The outer WHERE keeps a row when its
            // threshold is at or above the stock left. The threshold is the part property's
            // OrderCountAlarm, or else the product's Sefaresh_Max. For example, a threshold of 10
            // with 8 remaining is kept, and one with 12 remaining is not.
            var productList = await RepositoryServices.RunGetTempDataSetAsync<ProductOrderCountAlarmModel>(
                            GetConnection(), sqlCommand);

            // Insert SQL is built and run only when at least one product is under its threshold.
            if (productList.Count > 0)
            {
                sqlCommand = _generalQuery.InsertProductOrderCountAlarmSql(productList);

                await RepositoryServices.RunExecuteCommandWithTranAsync(GetConnection(), sqlCommand);
            }

            return true;
        }
        /// <summary>
        /// Wraps the cheque alarm query as a derived table and keeps the five rows with the latest
        /// DateSarResid.
        /// </summary>
        public async Task<List<AlarmModel>> GetAlarmListAsync()
        {
            string sqlCommand = $@"
                SELECT TOP 5 * 
                  FROM ({_generalQuery.GetChequeAlarmSql()}) T 
                 ORDER BY DateSarResid DESC
            ";
            var result = await RepositoryServices.RunGetTempDataSetAsync<AlarmModel>(GetConnection(), sqlCommand);
            return result;
        }
        /// <summary>
        /// Joins the codes into comma-separated IN lists, one pair of DELETE statements per batch,
        /// and sends every batch in a single command. Always returns true once the command
        /// completes.
        /// </summary>
        public async Task<bool> DeleteAlarm(List<long> alarmCodeList)
        {
            string codes = "";
            StringBuilder sqlCommand = new();
            for (int i = 0; i < alarmCodeList.Count; i++)
            {

                // The comma is added only after the first code, so the list never starts with a
                // separator.
                codes += (codes.IsNotEmpty() ? "," : "") + alarmCodeList[i].ToString();

                // A batch is flushed at every index that is a positive multiple of 5000, and at
                // the last index. For 12,000 codes that gives batches of 5001 (indices 0 to 5000),
                // 5000 and 1999. An empty list adds nothing, so an empty command string is passed
                // on.
                if ((i > 0 && i % 5000 == 0) || (i == alarmCodeList.Count - 1))
                {
                    // Gn_AlarmSeen rows keyed by CodeAlarm are removed before the Gn_Alarm rows
                    // they point to.
                    sqlCommand.Append($@"
                        DELETE Gn_AlarmSeen WHERE CodeAlarm IN ({codes})
                        DELETE Gn_Alarm WHERE Code IN ({codes})
                    ");
                    // Reset so the next batch starts a fresh IN list.
                    codes = "";
                }
            }

            await RepositoryServices.RunExecuteCommandAsync(GetConnection(), sqlCommand.ToString());
            return true;
        }
        public async Task NotifySeenAsync(List<long> alarmCodeList)
        {
            // The whole code list goes as a single parameter named Code to the SQL from
            // NotifySeenSql.
            string sqlCommand = _generalQuery.NotifySeenSql();

            var sqlParam = new { Code = alarmCodeList };
            await RepositoryServices.RunExecuteCommandAsync(GetConnection(), sqlCommand, sqlParam);
        }
        public async Task SetNotificationReadAsync(long code)
        {
            string sqlCommand = _generalQuery.SetNotificationReadSql();

            var sqlParam = new { Code = code };
            await RepositoryServices.RunExecuteCommandAsync(GetConnection(), sqlCommand, sqlParam);
        }
        public async Task NotifyPinnedAsync(long alarmCode,bool isPinned)
        {
            string sqlCommand = _generalQuery.NotifyPinnedSql();

            var sqlParam = new { Code = alarmCode, IsPinned = isPinned };
            await RepositoryServices.RunExecuteCommandAsync(GetConnection(), sqlCommand, sqlParam);
        }
        public async Task<DbInfo> GetDbInfo(string dbName)
        {
            // Wraps the name in brackets and doubles any closing bracket, so the name stays one
            // identifier. For example, a]b becomes [a]]b]. An empty name yields an empty prefix.
            string safeDbName = dbName.IsEmpty() ? "" : "[" + dbName.Replace("]", "]]") + "]";
            // The hostname comes from the current session's row in sys.sysprocesses (spid =
            // @@SPID). sysfiles size is in 8 KB pages, so multiplying by 8192/1024 gives KB and
            // dividing by 1024 gives MB, rounded up. For example, 1280 pages gives 10240 KB, which
            // is 10 MB.
            string sql = $@" select hostname, dbCount=(SELECT count(*) FROM master.dbo.sysdatabases Where left(name,10)='ValtelixPlus' And Name<>'ValtelixPlusExtDbApp' ),
                                dbSize=(select Size=ceiling((sum(size) * (8192.0/1024.0)) / 1024.0) from {safeDbName}.dbo.sysfiles),
                                userCount=(select COUNT(*) from {safeDbName}.dbo.LUsers)
from sys.sysprocesses  where spid=@@SPID ";
            List<DbInfo> data = await RepositoryServices.RunGetTempDataSetAsync<DbInfo>(ConnectionManager.GetConnection(), sql);
            // First throws if the query returns no row.
            var dbInfo = data.First();
            return dbInfo;
        }
        /// <summary>
        /// Username and password are sent as parameters. Only active users with a positive UserCode
        /// from the first row pass. Admin users are accepted at once, and anyone else needs the
        /// EshopAdmin general role limit granted through the mediator.
        /// </summary>
        public async Task<bool> CheckEshopUserAsync(string username, string password)
        {
            string sqlCommand = $@"
         SELECT UserCode,IsAdminUser FROM LUsers WHERE UserName = @Username AND PassWord = @Password AND IsActiveUser = 1
        ";
            var sqlParam = new { Username = username, Password = password };
            var data = await RepositoryServices.RunGetTempDataSetAsync(ConnectionManager.GetConnection(), sqlCommand, sqlParam);
            int userCode = DataAccess.GetFieldValue(data, "UserCode", 0).ToInt(-1);
            bool isAdminUser = DataAccess.GetFieldValue(data, "IsAdminUser", 0).ToBool();

            if (userCode <= 0)
                return false;

            if (isAdminUser == true)
                return true;

            bool hasAccess = (await _mediator.Send(new CheckRoleGeneralLimitQuery()
            {
                Key = "EshopAdmin",
                UserCode = userCode
            })).Data;

            return hasAccess;
        }
        #region CustomerCrud
        public async Task<List<CustomerParamModel>> GetCustomerListAsync(string filter
            , string sort
            , int pageNo
            , SqlConnection? connection = null
            , string selectedCode = ""
            , EnumManager.CustomerType type = EnumManager.CustomerType.None
            , string? search = null
            , byte? contactType = null
            , bool loadPic = false
            )
        {
            // An empty filter, or one holding "^", is treated as raw grid criteria and converted
            // by AppTools.GetCriteriaFromGrid before the other conditions are added.
            if (filter.IsEmpty() || filter.Contains("^"))
                filter = AppTools.GetCriteriaFromGrid(filter);

            // The search text becomes a combined condition over the Code and Name columns, joined
            // with AND.
            if (search.IsNotEmpty())
            {
                filter += $" AND ({AppTools.GetFilterCombo(search, "Code", "Name")})";
            }

            if (type == CustomerType.Marketer)
            {
                filter += " AND IsMarketer = 1 ";
            }
            if (type == CustomerType.Personnel)
            {
                filter += " AND IsPersonnel = 1 ";
            }
            // Supplier and customer flags are wrapped in ISNULL, so rows with a NULL flag count as
            // not matching.
            if (type == CustomerType.Supplier)
            {
                filter += " AND ISNULL(IsSupplier,0) = 1 ";
            }
            if (type == CustomerType.Customer)
            {
                filter += " AND ISNULL(IsCustomer,0) = 1 ";
            }

            if (selectedCode.IsNotEmpty())
            {
                // Only the part before the first "|" is used as the code. For example, "105|abc"
                // gives 105.
                if (selectedCode.Contains("|"))
                {
                    selectedCode = selectedCode.Split("|")[0];
                }

                // Appended with OR after all AND conditions, and with single quotes doubled, so
                // the selected code can bring back a row the other conditions leave out.
                filter += $" OR Code = N'{selectedCode.Replace("'", "''")}'";
            }

            // GetGridSort receives the selected code as well, with "Code DESC" as the default
            // order.
            sort = AppTools.GetGridSort(sort, "Code DESC", selectedCode);

            var sqlCommand = _generalQuery.GetCustomerListSql(contactType, loadPic);

            // GetConnection(connection) lets a caller reuse its own connection, and null falls
            // back to the default.
            var result = await RepositoryServices.RunGetTempDataSetAsync<CustomerParamModel>(GetConnection(connection), sqlCommand, pageNo, sort, filter);

            return result;
        }

        /// <summary>
        /// Returns null when no customer has the given code.
        /// </summary>
        public async Task<CustomerParamModel> GetCustomerAsync(long customerCode)
        {

            var sqlCommand = _generalQuery.GetCustomerSql();

            var sqlParam = new { Code = customerCode };

            var result = (await RepositoryServices.RunGetTempDataSetAsync<CustomerParamModel>(GetConnection(), sqlCommand, sqlParam)).FirstOrDefault();

            // A non-empty thumbnail is moved into FileImage as Base64 text. PicThumb is then
            // nulled, so only the string is carried onward. An empty array is cleared without
            // setting FileImage.
            if (result?.PicThumb != null)
            {
                if (result.PicThumb.Length > 0)
                    result.FileImage = Convert.ToBase64String(result.PicThumb);
                result.PicThumb = null;
            }

            return result;

        }
        /// <summary>
        /// Filter and search handling matches GetCustomerListAsync. The selected code is added with
        /// OR and quotes doubled.
        /// </summary>
        public async Task<List<PriceHeader>> GetCustomerPriceListAsync(long customerCode, string Search, string filter, string sort, int pageNo, string SelectedCode)
        {
            if (filter.IsEmpty() || filter.Contains("^"))
                filter = AppTools.GetCriteriaFromGrid(filter);

            if (Search.IsNotEmpty())
            {
                filter += $" AND ({AppTools.GetFilterCombo(Search, "Code", "Name")})";
            }

            if (SelectedCode.IsNotEmpty())
            {
                filter += $" OR Code = N'{SelectedCode.Replace("'", "''")}'";
            }

            if (sort.IsEmpty())
                sort = "Code";

            // A selected code is sorted to the top with a CASE expression ahead of the normal
            // sort. For example, SelectedCode 7 and sort Code give "(CASE WHEN code = N'7' THEN 0
            // ELSE 1 END),Code".
            sort = SelectedCode.IsNotEmpty() ? "(CASE WHEN code = N'" + SelectedCode.Replace("'", "''") + "' THEN 0 ELSE 1 END)" + (sort.IsNotEmpty() ? "," + sort : "") : sort;
            string sqlCommand = _generalQuery.GetCustomerPriceListsSql(customerCode);
            // The scalar from this query is used as the list of price-list codes allowed for the
            // customer.
            var commandResult = await RepositoryServices.RunGetSqlResultAsync(GetConnection(), sqlCommand);

            // The IN restriction is applied only for a positive customer code with a non-null
            // scalar. Otherwise every price-list type is returned.
            sqlCommand = @" SELECT Code , Name , IsRequire = IsElzam  FROM v_Sl_PriceListType " + ((customerCode > 0 && commandResult != null) ? " WHERE Code IN(" + (commandResult.ToString() + "").PureNullIf("null") + ")" : "");
            var result = await RepositoryServices.RunGetTempDataSetAsync<PriceHeader>(GetConnection(), sqlCommand, pageNo, sort, filter);


            // Only the row with Code 0 has its Name run through translation.
            PriceHeader? item = result.FirstOrDefault(x=>x.Code == 0);

            if (item.IsNotEmpty())
                item.Name = _translate.GetValue(item.Name);

            return result;

        }
        public async Task<List<SaleArticleLiteModel>> GetCustomerTurnoverFactorAsync(string fromDate, string toDate, long tafsilCode)
        {

            var sqlCommand = _generalQuery.GetCustomerTurnoverFactorSql();

            // Empty dates fall back to the start and end of the current fiscal year from
            // LoginInfo. Other dates are converted with GetSystemDate.
            var sqlParam = TeamTools.GetDictionary(new
            {
                CurrentYear = LoginInfo.CurrentYear,
                FromDate = fromDate.IsEmpty() ? LoginInfo.StartSalMali : fromDate.GetSystemDate(),
                ToDate = toDate.IsEmpty() ? LoginInfo.EndSalMali : toDate.GetSystemDate(),
                CustomerCode = tafsilCode
            });


            var result = await RepositoryServices.RunGetTempDataSetAsync<SaleArticleLiteModel>(GetConnection(), sqlCommand, sqlParam);
            return result;

        }
        public async Task<List<TrsArticleLiteModel>> GetCustomerTurnoverTrsAsync(string fromDate, string toDate, long tafsilCode)
        {

            var sqlCommand = _generalQuery.GetCustomerTurnoverTrsSql();

            var sqlParam = TeamTools.GetDictionary(new
            {
                CurrentYear = LoginInfo.CurrentYear,
                FromDate = fromDate.IsEmpty() ? LoginInfo.StartSalMali : fromDate.GetSystemDate(),
                ToDate = toDate.IsEmpty() ? LoginInfo.EndSalMali : toDate.GetSystemDate(),
                CustomerCode = tafsilCode,
            });


            var result = await RepositoryServices.RunGetTempDataSetAsync<TrsArticleLiteModel>(GetConnection(), sqlCommand, sqlParam);
            // Each row gets a converted TrackingDateLocal, which stays null when TrackingDate is
            // null, and a translated OperationName.
            foreach (TrsArticleLiteModel item in result)
            {
                item.TrackingDateLocal = item.TrackingDate?.GetSystemDate();
                item.OperationName = _translate.GetValue(item.OperationName);
            }
            return result;

        }
        /// <summary>
        /// Checks run in a fixed order, and the first failure returns with a single message and
        /// Result false. When every check passes, the fresh ResultModel is returned untouched.
        /// </summary>
        public async Task<ResultModel> ValidateCustomerAsync(CorrespondentDto customer, EnumManager.OperationMode mode)
        {

            var returnValue = new ResultModel();


            if (mode == OperationMode.Update)
            {
                if (customer.Code <= 0)
                {
                    returnValue.Result = false;
                    returnValue.ErrorMessage.Add(_translate.CustomerCodeNotEnteredCorrectly);
                    return returnValue;
                }
            }


            if (customer.Name.IsEmpty())
            {
                returnValue.Result = false;
                returnValue.ErrorMessage.Add(_translate.PleaseEnterCustomerNameCorrectly);
                return returnValue;
            }

            // The group code must be positive here, and it is also checked against Th_TarafHGroups
            // further down.
            if (!(customer.CustomerGroup.Code > 0))
            {
                returnValue.Result = false;
                returnValue.ErrorMessage.Add(_translate.EnterCustomerCodeCorrectly);
                return returnValue;
            }
            // No limit applies when the config, its UploadFilePolicy or AllowFileSize is missing.
            // The limit and PicThumb.Length are compared in bytes.
            long? size = RENNOTIA.Valtelix.Application.Utils.StaticManager.ApplicationConfig?.UploadFilePolicy?.AllowFileSize;
            if (size != null && customer.PicThumb?.Length > size)
            {

                // Integer division by 1024 twice turns the limit into megabytes for the message.
                // For example, 5242880 gives 5, and 3000000 gives 2.
                returnValue.ErrorMessage.Add(string.Format(_translate.GetValue("سایز فایل تصویر از سایز مجاز بیشتر است. سایز مجاز {0} مگابایت است"), (size / 1024) / 1024));
                returnValue.Result = false;
                return returnValue;
            }



            string sqlCommand = $@"
                SELECT COUNT(*) 
                  FROM Th_TarafHGroups 
                 WHERE code = {customer.CustomerGroup.Code}
            ";
            if ((await RepositoryServices.RunGetSqlResultAsync(GetConnection(), sqlCommand)).ToLong(-1) == 0)
            {
                returnValue.Result = false;
                returnValue.ErrorMessage.Add(_translate.EnteredCustomerCodeNotExistInCustomerGroupList);
                return returnValue;
            }

            // The address must contain "@" after its first character. For example, "@x.com" fails
            // and "a@x" passes.
            if (customer.Email.IsNotEmpty())
                if (customer.Email.IndexOf("@") <= 0)
                {
                    returnValue.Result = false;
                    returnValue.ErrorMessage.Add(_translate.EnterEmailCorrectly);
                    return returnValue;
                }

            if (customer.NationalCode.IsNotEmpty())
            {
                // Underscores are stripped before checking. A real person's code must pass
                // IsValidNationalCode, while a legal entity's ID only needs exactly 11 characters.
                if (customer.IsRealCustomer && !customer.NationalCode.Replace("_", "").IsValidNationalCode())
                {
                    returnValue.Result = false;
                    returnValue.ErrorMessage.Add(_translate.NationalCodeInvalid);
                    return returnValue;
                }
                if (!customer.IsRealCustomer && !(customer.NationalCode.Replace("_", "").Length == 11))
                {
                    returnValue.Result = false;
                    returnValue.ErrorMessage.Add(_translate.NationalIdInvalid);
                    return returnValue;
                }
                // Excluding the customer's own Code lets an update keep its existing national
                // code. On insert, Code is usually zero or a new value.
                sqlCommand = @"SELECT COUNT(*) FROM TarafH WHERE CodeMelli = @NationalCode AND Code <> @CustomerCode ";
                var sqlParam = new { NationalCode = customer.NationalCode, CustomerCode = customer.Code };
                if ((await RepositoryServices.RunGetSqlResultAsync(GetConnection(), sqlCommand, sqlParam)).ToLong(-1) > 0)
                {
                    returnValue.ErrorMessage.Add(_translate.NationalCodeIsDuplicate);
                    returnValue.Result = false;
                    return returnValue;
                }
            }

            if (customer.PostalCode.IsNotEmpty())
            {
                // Only length is checked here, and it must be exactly 10 characters.
                if (customer.PostalCode.Length != 10)
                {
                    returnValue.Result = false;
                    returnValue.ErrorMessage.Add(_translate.PostalCodeInvalid);
                    return returnValue;
                }
            }

            // This applies only to inserts that do not link an existing tafsil: a new tafsil
            // cannot be created without a positive group code.
            if ((mode == OperationMode.Insert && customer.TafsilInfo.Code <= 0) && customer.TafsilInfo.CodeTafsilGroup <= 0)
            {
                returnValue.Result = false;
                returnValue.ErrorMessage.Add(_translate.TafsilGroupCodeNotEnteredCorrectly);
                return returnValue;
            }

            // Only an insert that brings its own positive code is looked up for an existing TarafH
            // row with that code.
            bool isDuplicateCustomer = (mode == OperationMode.Insert && customer.Code > 0);

            if (isDuplicateCustomer)
                isDuplicateCustomer = (await RepositoryServices.RunGetSqlResultAsync(GetConnection(), $"SELECT COUNT(*) FROM TarafH WHERE code = @Code", new { Code = customer.Code })).ToLong(-1) > 0;

            if (isDuplicateCustomer)
            {
                returnValue.Result = false;
                returnValue.ErrorMessage.Add(string.Format(_translate.Format_CustomerCode_AlreadyRegisteredToCustomerList, customer.Code));
                return returnValue;
            }

            if (customer.Summery?.Length > 500)
            {
                returnValue.Result = false;
                returnValue.ErrorMessage.Add(_translate.SummeryMaxLength);
                return returnValue;
            }

            return returnValue;

        }
        /// <summary>
        /// Every customer is validated before anything is written, so one invalid entry stops the
        /// whole batch. An empty list skips both loops and returns a new ResultModel.
        /// </summary>
        public async Task<ResultModel> InsertCustomerAsync(List<CorrespondentDto> TarafHesabList)
        {
            ResultModel returnValue = new();

            foreach (CorrespondentDto TarafHesab in TarafHesabList)
            {
                returnValue = await ValidateCustomerAsync(TarafHesab, OperationMode.Insert);
                if (returnValue.Result.Not()) return returnValue;
            }

            // The accounting service is built from this service's own dependencies, so tafsil
            // writes use the same mediator, context and translation.
            AccountingServices accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
            // Async flow is enabled so the ambient transaction follows the awaits. The connection
            // is opened inside the scope so SqlClient enlists it, and all tafsil and customer
            // writes commit or roll back together within the one-hour timeout.
            using (var transaction = new TransactionScope(TransactionScopeOption.Required, TimeSpan.FromHours(1),
                                TransactionScopeAsyncFlowOption.Enabled))
            {
                var connection = GetConnection();
                try
                {
                    await connection.OpenAsync();
                    foreach (CorrespondentDto TarafHesab in TarafHesabList)
                    {
                        HsTafsil tafsil = new HsTafsil();

                        // With no existing tafsil, a new one is named from name and family name.
                        // For example, Ali and Rezaei become "Ali Rezaei". Its code is read from
                        // the part of ReturnValue before "|".
                        if (!(TarafHesab.TafsilInfo.Code > 0))
                        {
                            tafsil.Name = TarafHesab.Name + (TarafHesab.FamilyName.IsNotEmpty() ? " " + TarafHesab.FamilyName : "");
                            tafsil.CodeTafsilGroup = TarafHesab.TafsilInfo.CodeTafsilGroup;
                            tafsil.CodeArz = TarafHesab.TafsilInfo.CodeArz;
                            tafsil.MaxDebit = TarafHesab.TafsilInfo.MaxDebit;
                            returnValue = await accountingServices.InsertTafsilServiceAsync(tafsil, connection);

                            // Returning before transaction.Complete leaves the scope uncommitted,
                            // so writes made for earlier customers are rolled back on dispose.
                            if (!returnValue.Result)
                                return returnValue;

                            tafsil.Code = returnValue.ReturnValue.Split('|')[0].ToLong(-1);
                            TarafHesab.TafsilInfo = tafsil;
                        }
                        else
                        {
                            tafsil.CodeTafsilGroup = TarafHesab.TafsilInfo.CodeTafsilGroup;
                            tafsil.Code = TarafHesab.TafsilInfo.Code;
                            // The existing tafsil is loaded by code before MaxDebit is
                            // overwritten. MainId is set to the loaded Id, which the update
                            // service receives.
                            await tafsil.SetChildAsync(connection);
                            tafsil.MaxDebit = TarafHesab.TafsilInfo.MaxDebit;
                            tafsil.MainId = tafsil.Id;
                            returnValue = await accountingServices.UpdateTafsilServiceAsync(tafsil, connection);

                            if (!returnValue.Result)
                                return returnValue;

                            TarafHesab.TafsilInfo = tafsil;
                        }

                        try
                        {
                            string sqlCommand = _generalQuery.InsertCustomerSql(TarafHesab);

                            // The insert SQL returns the new customer code as a scalar, and that
                            // code is used by the picture update below.
                            TarafHesab.Code = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand)).ToLong(-1);

                            byte[]? image = TarafHesab.PicThumb;

                            // The picture is written in a separate parameterized UPDATE. A missing
                            // picture explicitly sets PicThumb to NULL.
                            if (image != null)
                            {
                                sqlCommand = "UPDATE TarafH SET PicThumb = @Image WHERE code = @Code";
                                await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new { Image = image, Code = TarafHesab.Code });
                            }
                            else
                            {
                                sqlCommand = "UPDATE TarafH SET PicThumb = NULL WHERE code = @Code";
                                await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new { Code = TarafHesab.Code });
                            }

                            returnValue.FinalMessage.Add(string.Format(_translate.Format_Customer_InsertSuccessfully, TarafHesab.Name));

                            // After the loop, ReturnValue holds the code of the last customer
                            // inserted.
                            returnValue.ReturnValue = TarafHesab.Code.ToString();
                        }
                        catch (Exception ex)
                        {
                            returnValue.Result = false;
                            returnValue.ErrorDescription.Add(ex.Message);
                            returnValue.ErrorMessage.Add(_translate.ErrorInsertCustomer);
                            return returnValue;
                        }
                    }
                    // Complete is the only commit point. If Result is false, the scope is disposed
                    // without it and every write in the batch is undone.
                    if (returnValue.Result)
                        transaction.Complete();
                }
                finally
                {
                    if (connection != null)
                        await connection.DisposeAsync();
                }
            }

            return returnValue;
        }


        #endregion
    }
}
