/*
 * Posts one user's returned-purchase activity for one customer and date range as a single
 * accounting document, adding a treasury receipt document when payments exist. Unposted return
 * lines are grouped by sale center, and each group is turned into accounting articles. Payment
 * rows are read in three sets and turned into treasury receive articles, which are validated and
 * inserted as one treasury document whose accounting articles join the rest. The combined articles
 * are then inserted, and the treasury document and matching invoices are stamped with the new
 * accounting code so the CodeHsSanad is null filters skip them on the next run. A failed step
 * returns its ResultModel at once.
 */
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Utils;
using System.Data;
using Utils;

namespace RENNOTIA.Valtelix.UI.Dal;

public partial class SaleServices
{
	/// <summary>
	/// Returns the ResultModel of the last step that ran; when neither sales rows nor payments are
	/// found, that is the fresh ResultModel created below. A null costumercode becomes -1 wherever
	/// it goes into SQL, through ToLong(-1L). cashDeskCode, when given, replaces the per-row cash
	/// desk on the first two payment sets, but not on the bank set.
	/// </summary>
	private async Task<ResultModel> SaveMeldevikSystemReturnPurchaseAsync(SqlConnection connection, long? costumercode, long UserCode, DateTime FromDateime, DateTime ToDateime, short fiscalYear, long? cashDeskCode = null)
	{
		// Collects articles from both the sale side and the treasury side, so everything ends in
		// one accounting document.
		HsDocument accDocumentSale = new HsDocument();
		var param = new { FromDate = FromDateime, ToDate = ToDateime };
		// Falls back to -1 when the key has no value.
		long defaultCode = (await DataAccess.GetSqlResultAsync((IDbConnection)connection, "Select dbo.Fn_Gn_GetKeyValue('DefaultCustomer','public')", null)).ToLong(-1L);
		// This Hesab_No picks the customer branch below and is the ISNULL fallback in every query,
		// so parties with a null Hesab_No count as the default customer. Example: if it is 500 and
		// costumercode is 500, a row with Tar.Hesab_No null matches because ISNULL(null,500)=500.
		long defaultCustomerSl = (await DataAccess.GetSqlResultAsync((IDbConnection)connection, "Select Hesab_No From TarafH Where Code=" + defaultCode, null)).ToLong();
		ResultModel returnValue = new ResultModel();
		long BaseCurrencyCode = ((LoginInfoModel)LoginInfo).BaseCurrencyCode;
		// One document object is reused for every sale center; only SlCenter, Anbar and Details
		// change per group.
		AnDocument Ansanad = new AnDocument
		{
			Salmali = fiscalYear.ToLong(-1L),
			Date = ToDateime,
			SanadType = 
			{
				Code = await GetTopDocumentTypeAsync(EnumManager.DocumentTypeParentCode.ReturnPurchase.ToInt(-1), connection)
			}
		};
		// With a null costumercode, this lifted comparison is true, so the lookup runs with
		// Hesab_No=-1.
		if (costumercode != defaultCustomerSl)
		{
			Ansanad.Customer.Code = (await DataAccess.GetSqlResultAsync((IDbConnection)connection, "Select Code From TarafH Where Hesab_No=" + costumercode.ToLong(-1L), null)).ToLong();
		}
		else
		{
			Ansanad.Customer.Code = defaultCode;
		}
		Ansanad.Summery = "";
		// These loads must run before the treasury articles are built, because those read
		// SanadType.CustomerMoain.Code and Customer.Code.
		await Ansanad.SanadType.SetChildAsync(_translate, connection);
		await Ansanad.Customer.SetChildAsync(connection);
		await Ansanad.SlCenter.SetChildAsync(connection);
		// Totals one row per product, unit, warehouse, part and sale center. Each amount is
		// multiplied by Zarib_Arz, and ABS makes negative quantities count as positive. Khales is
		// the net of amount minus discount plus Avarez and Maliyat. Fi divides the amount by the
		// quantity, with a guard for zero. Example: SumMablagh 1000 at Zarib_Arz 1 over QtyMain -4
		// gives QtyOut 4 and Fi 250.
		string sqlCommand = " \r\n                SELECT CodeKala = Rz.Code_Kala\r\n                      ,CodeUnit = Ka.Unit\r\n                      ,ZaribTabdil = 1\r\n                      ,Rz.Code_Anbar\r\n                      ,SumMablagh = SUM(SumMablagh * Zarib_Arz)\r\n                      ,QtyOut = SUM(ABS(QtyMain))\r\n                      ,QtyIn = 0\r\n                      ,Takhfif_Riz = SUM(Takhfif_Riz * Zarib_Arz)\r\n                      ,Avarez = SUM(MablaghAvarez * Zarib_Arz)\r\n                      ,Maliyat = SUM(MablaghMaliyat * Zarib_Arz)\r\n                      ,Khales = SUM(SumMablagh * Zarib_Arz) - SUM(Takhfif_Riz * Zarib_Arz) + SUM(MablaghAvarez * Zarib_Arz) + SUM(MablaghMaliyat * Zarib_Arz)\r\n                      ,Fi = CASE \r\n                                WHEN SUM(ABS(QtyMain)) = 0 THEN 0 \r\n                                ELSE (SUM(SumMablagh * Zarib_Arz)/SUM(ABS(QtyMain)) ) \r\n                            END\r\n                      ,Ka.IsServices\r\n                      ,ProductId = Rz.Shenaseh\r\n                      ,ProductName = ISNULL(Pr.Name,Rz.NameKala)\r\n                      ,CodePart = Rz.CodePartProperty\r\n                      ,SaleCenterCode = Rz.Code_SL_Centers\r\n                  FROM v_An_RizSanad1 RZ WITH(NOLOCK) \r\n                 INNER JOIN kala KA ON KA.Code=RZ.Code_kala \r\n                 INNER JOIN TarafHV Tar ON Tar.Code=RZ.Code_Tarafh\r\n                 LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty\r\n                 WHERE Rz.datem between @FromDate and @ToDate\r\n                   AND CodeMoadel IN (13) and SaleSystemCode in (5,6) and CodeUserInsert=" + UserCode + " and CodeHsSanad is null and Rz.Salmali=" + $"{((LoginInfoModel)LoginInfo).CurrentYear}" + "\r\n                   And IsNull(Tar.Hesab_No," + $"{defaultCustomerSl.ToLong(-1L)}" + ")=" + $"{costumercode.ToLong(-1L)}" + " \r\n                 GROUP BY Code_Kala,Ka.Unit,Rz.Code_Anbar,Ka.IsServices,Rz.Shenaseh,ISNULL(Pr.Name,Rz.NameKala),Rz.CodePartProperty,Rz.Code_SL_Centers \r\n            ";
		AccountingServices accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
		List<dynamic> dataset = await RepositoryServices.RunGetTempDataSetAsync((IDbConnection)connection, sqlCommand, param);
		if (dataset.Count > 0)
		{
			// Maps each SaleCenterCode to the row indexes that carry it; a null center reads as -1
			// and forms its own group.
			Dictionary<long, List<int>> rowsByCenter = new Dictionary<long, List<int>>();
			for (int i = 0; i <= dataset.Count - 1; i++)
			{
				long saleCenterCode = ((object)DataAccess.GetFieldValue(dataset, "SaleCenterCode", i)).ToLong(-1L);
				if (!rowsByCenter.TryGetValue(saleCenterCode, out var indexes))
				{
					indexes = (rowsByCenter[saleCenterCode] = new List<int>());
				}
				indexes.Add(i);
			}
			List<HsArtikle> accArticleList = new List<HsArtikle>();
			foreach (KeyValuePair<long, List<int>> centerGroup in rowsByCenter)
			{
				// Clearing Details keeps each center's rows apart. accArticleList is not cleared,
				// so articles for all centers add up there.
				Ansanad.Details.Clear();
				Ansanad.SlCenter.Code = centerGroup.Key;
				foreach (int i in centerGroup.Value)
				{
					// Anbar is one field on the document, so after this loop it holds the
					// warehouse of the group's last row.
					Ansanad.Anbar.Code = ((object)DataAccess.GetFieldValue(dataset, "Code_Anbar", i)).ToLong(-1L);
					long unitCode = ((object)DataAccess.GetFieldValue(dataset, "CodeUnit", i)).ToLong(-1L);
					long productCode = ((object)DataAccess.GetFieldValue(dataset, "CodeKala", i)).ToLong(-1L);
					SaleDocumentArtiklDto Artikl = new SaleDocumentArtiklDto();
					Artikl.SalMali = Ansanad.Salmali;
					Artikl.Product.Code = productCode;
					Artikl.Unit.Code = unitCode;
					// Missing values read as -1. Tax is taken from the Avarez column and Toll from
					// Maliyat, as the query names them.
					Artikl.ZaribTabdil = ((object)DataAccess.GetFieldValue(dataset, "ZaribTabdil", i)).ToDecimal(-1m);
					Artikl.SumPrice = ((object)DataAccess.GetFieldValue(dataset, "SumMablagh", i)).ToDecimal(-1m);
					Artikl.Qty = ((object)DataAccess.GetFieldValue(dataset, "QtyOut", i)).ToDecimal(-1m);
					Artikl.Takhfif = ((object)DataAccess.GetFieldValue(dataset, "Takhfif_Riz", i)).ToDecimal(-1m);
					Artikl.Tax = ((object)DataAccess.GetFieldValue(dataset, "Avarez", i)).ToDecimal(-1m);
					Artikl.Toll = ((object)DataAccess.GetFieldValue(dataset, "Maliyat", i)).ToDecimal(-1m);
					Artikl.Currency.Code = BaseCurrencyCode;
					Ansanad.Details.Add(Artikl);
				}
				// Resets the tafsil before reloading the center so one center's value is not
				// carried into the next; a center code of 0 or below keeps the empty tafsil.
				Ansanad.SlCenter.Tafsil = new HsTafsil();
				if (Ansanad.SlCenter.Code > 0)
				{
					await Ansanad.SlCenter.SetChildAsync(connection);
				}
				// accArticleList is handed to every call and later posted, so articles from every
				// center end up in one list. The first failure stops the loop and leaves later
				// centers unprocessed.
				returnValue = await GetAnDocumentHsArtiklsShopModeAsync(connection, Ansanad, 0.0m, accArticleList);
				if (!returnValue.Result)
				{
					return returnValue;
				}
			}
			// Tafsil levels are set once over the whole list, after all centers are done.
			await accountingServices.SetSanadDetailSTafsillevelAsync(accArticleList, connection);
			accDocumentSale.Artikle.AddRange(accArticleList);
		}
		// The treasury document takes its year and date from the sale document.
		TrsDocument TrsSanad = new TrsDocument();
		TrsSanad.Salmali = Ansanad.Salmali;
		TrsSanad.DocDate = Ansanad.Date;
		List<PayReceiveArticleParamModel> payReceiveArticleList = new List<PayReceiveArticleParamModel>();
		// First payment set: CodeNoeePardakht 1, summed per CashDeskCode. The left join puts
		// invoices without a sale model into a null cash desk group.
		sqlCommand = " \r\n                SELECT M.CashDeskCode,Amount=Sum(P.Mablagh)\r\n                  FROM sl_payinfo P WITH(NOLOCK) \r\n                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  \r\n                 left Join Sl_SaleModel M On M.Code=Fc.SaleModelCode\r\n                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State \r\n                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh\r\n                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (13)\r\n                   and SaleSystemCode in (5,6) and CodeUserInsert= " + UserCode.NullIf<long>("null") + "\r\n                   and CodeHsSanad is null and P.CodeNoeePardakht = 1 \r\n                   and IsNull(Tar.Hesab_No," + $"{defaultCustomerSl.ToLong(-1L)}" + ")=" + $"{costumercode.ToLong(-1L)}" + "\r\n                   and fc.salmali=" + $"{((LoginInfoModel)LoginInfo).CurrentYear}" + "\r\n                 Group By m.CashDeskCode\r\n            ";
		List<TrsCashDeskAmount> CashAmount = await DataAccess.GetTempDataSetAsync<TrsCashDeskAmount>((IDbConnection)connection, sqlCommand, param);
		foreach (TrsCashDeskAmount item in CashAmount)
		{
			// Each cash-desk total becomes one receive article with TrsType 0.
			payReceiveArticleList.Add(new PayReceiveArticleParamModel
			{
				TrsOperationType = TrsOperationType.Receive,
				CustomerCode = Ansanad.Customer.Code,
				FromMoainCode = Ansanad.SanadType.CustomerMoain.Code,
				TrsType = 0,
				Price = item.Amount,
				CashDeskCode =  cashDeskCode ?? item.CashDeskCode,
				Summery = _translate.ForReceiveCashFromSettlementOfCashDeskWithNumber
			});
		}
		// Second payment set: CodeNoeePardakht 2. It is not grouped, so each payment keeps its own
		// tracking code, tracking date and bank name.
		sqlCommand = " \r\n                SELECT P.Mablagh\r\n                      ,P.TrackingDate\r\n                      ,P.CodePeigiri\r\n                      ,P.NameBank \r\n                      ,M.CashDeskCode\r\n                  FROM sl_payinfo P WITH(NOLOCK) \r\n                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  \r\n                 left Join Sl_SaleModel M On M.Code=Fc.SaleModelCode   \r\n                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State \r\n                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh\r\n                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (13)\r\n                   and SaleSystemCode in (5,6) and CodeUserInsert= " + UserCode.NullIf<long>("null") + "\r\n                   and IsNull(Tar.Hesab_No," + $"{defaultCustomerSl.ToLong(-1L)}" + ")=" + $"{costumercode.ToLong(-1L)}" + "\r\n                   and CodeHsSanad is null AND P.CodeNoeePardakht = 2 and fc.salmali=" + $"{((LoginInfoModel)LoginInfo).CurrentYear}" + "\r\n                   ";
		dataset = await RepositoryServices.RunGetTempDataSetAsync((IDbConnection)connection, sqlCommand, param);
		if (dataset.Count > 0)
		{
			for (int i = 0; i <= dataset.Count - 1; i++)
			{
				payReceiveArticleList.Add(new PayReceiveArticleParamModel
				{
					TrsOperationType = TrsOperationType.Receive,
					CustomerCode = Ansanad.Customer.Code,
					FromMoainCode = Ansanad.SanadType.CustomerMoain.Code,
					TrsType = 2,
					Price = ((object)DataAccess.GetFieldValue(dataset, "Mablagh", i)).ToDecimal(-1m),
					CashDeskCode =  cashDeskCode ?? ((object)DataAccess.GetFieldValue(dataset, "CashDeskCode", i)).ToStringEmpty().ToLong(-1L),
					TrackingCode = ((object)DataAccess.GetFieldValue(dataset, "CodePeigiri", i)).ToStringEmpty(),
					TrackingDate =  ((object)DataAccess.GetFieldValue(dataset, "TrackingDate", i)).ToDateTime()?.GetSystemDate(),
					ChequeBankName = ((object)DataAccess.GetFieldValue(dataset, "NameBank", i)).ToStringEmpty(),
					Summery = _translate.ForReceiveCheckFromSettlementOfStoreCashDeskWithNumber
				});
			}
		}
		// Third payment set: CodeNoeePardakht 3, summed per bank. These rows become TrsType 1
		// articles that carry BankCode and no cash desk.
		sqlCommand = "\r\n                SELECT P.CodeBank\r\n                      ,MABLAGH = SUM(Mablagh)\r\n                      ,P.NameBank \r\n                  FROM sl_payinfo P WITH(NOLOCK) \r\n                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.SalMali = P.SalMali AND Fc.Code = P.CodeSanad \r\n                 INNER JOIN FactorTypes FT WITH(NOLOCK) ON FT.Code = FC.State \r\n                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh\r\n                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (13)\r\n                   and SaleSystemCode in (5,6) and CodeUserInsert= " + UserCode.NullIf<long>("null") + "\r\n                   and IsNull(Tar.Hesab_No," + $"{defaultCustomerSl.ToLong(-1L)}" + ")=" + $"{costumercode.ToLong(-1L)}" + "\r\n                   and CodeHsSanad is null AND P.CodeNoeePardakht = 3 and fc.salmali=" + $"{((LoginInfoModel)LoginInfo).CurrentYear}" + "\r\n                 GROUP BY P.CodeBank, P.NameBank \r\n            ";
		dataset = await RepositoryServices.RunGetTempDataSetAsync((IDbConnection)connection, sqlCommand, param);
		if (dataset.Count > 0)
		{
			for (int i = 0; i <= dataset.Count - 1; i++)
			{
				payReceiveArticleList.Add(new PayReceiveArticleParamModel
				{
					TrsOperationType = TrsOperationType.Receive,
					CustomerCode = Ansanad.Customer.Code,
					FromMoainCode = Ansanad.SanadType.CustomerMoain.Code,
					TrsType = 1,
					Price = ((object)DataAccess.GetFieldValue(dataset, "Mablagh", i)).ToDecimal(-1m),
					BankCode = ((object)DataAccess.GetFieldValue(dataset, "CodeBank", i)).ToLong(-1L),
					ChequeBankName = ((object)DataAccess.GetFieldValue(dataset, "NameBank", i)).ToStringEmpty(),
					Summery = _translate.ForDepositToCardReaderBankOfStoreCashDeskWithNumber
				});
			}
		}
		// The treasury document is built only when at least one receipt was found. When none are,
		// TrsSanad is never inserted.
		if (payReceiveArticleList.Count > 0)
		{
			TrsServices trsServices = new TrsServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
			HsDocument HsTrsdocument = new HsDocument();
			// Cheque statuses are not updated while the articles are mapped.
			TrsSanad.TrsDetail = await trsServices.MappingTrsArtikles(payReceiveArticleList, connection, UpdateCherequeStatus: false);
			returnValue = await trsServices.CheckValidDataTrsDocumentAsync(connection, TrsSanad);
			if (returnValue.Result.Not())
			{
				return returnValue;
			}
			// HsTrsdocument is passed empty and its Artikle list is merged below, so the treasury
			// posting's accounting articles come from this call.
			returnValue = await trsServices.InsertTrsSanadServices2Async(connection, TrsSanad, HsTrsdocument, "Sale");
			if (returnValue.Result.Not())
			{
				return returnValue;
			}
			returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, TrsSanad.CodeAtfSanad));
			accDocumentSale.Artikle.AddRange(HsTrsdocument.Artikle);
		}
		// When there is nothing to post, no accounting document is created and no invoice is
		// stamped.
		if (accDocumentSale.Artikle.Count > 0)
		{
			// Sorts by Bastankar, then by Moain code within equal Bastankar values, before insert.
			accDocumentSale.Artikle = accDocumentSale.Artikle.OrderBy((HsArtikle x) => x.Bastankar).ThenBy((HsArtikle x) => x.Moain.Code)
				.ToList();
			accDocumentSale.SalMali = ((LoginInfoModel)LoginInfo).CurrentYear;
			// Details holds rows only when the sales query returned something, so a run with
			// payments alone is labelled "Trs".
			accDocumentSale.SystemSanad = ((Ansanad.Details.Count > 0) ? "Sale" : "Trs");
			accDocumentSale.SaderKonandeh = ((LoginInfoModel)LoginInfo).UserName;
			accDocumentSale.CodeSanadType = 1L;
			accDocumentSale.Doc_DateM = Ansanad.Date;
			accDocumentSale.Summery = ((Ansanad.Details.Count > 0) ? _translate.GetValue("صادره از سیستم خرید و فروش بابت بستن صندوق/ اسناد برگشت از خرید") : _translate.GetValue("صادره از سیستم خزانه بابت بستن صندوق"));
			// A branch code of 0 or below is stored as -1.
			accDocumentSale.CodeOwnerShobeh = ((((LoginInfoModel)LoginInfo).BranchCode.ToLong(-1L) > 0) ? ((LoginInfoModel)LoginInfo).BranchCode.ToLong(-1L) : (-1L));
			// Set to -1 before insert. The Code read after the insert is the value stamped on the
			// treasury document and the invoices below.
			accDocumentSale.Code = -1L;
			returnValue = await accountingServices.InsertDocumentServisecAsync(connection, accDocumentSale, "");
			if (returnValue.Result.Not())
			{
				return returnValue;
			}
			if (returnValue.Result)
			{
				// Links the treasury document to the new accounting document, then marks the
				// matching invoices with that code and Gatee=1. The invoices are matched by the
				// same date, user and customer filters as the reads. For the default customer,
				// parties with a null Hesab_No are included, which mirrors the ISNULL fallback in
				// the queries.
				sqlCommand = " \r\n                        UPDATE Trs_SanadS \r\n                           SET CodeHs_Sanad = @AccDocumentCode \r\n                         WHERE Code = @TrsDocumentCode \r\n                        Update factor Set CodeHsSanad=@AccDocumentCode,Gatee=1\r\n                        Where datem between @FromDate and @ToDate and IsEbtal=0 and State in (Select Code From FactorTypes Where CodeMoadel in (13))\r\n                          " + ((costumercode == defaultCustomerSl) ? (" and Code_TarafH in (Select Code From TarafH Where Hesab_No Is Null or Hesab_No=" + $"{defaultCustomerSl}") : (" and Code_TarafH in (Select Code From TarafH Where Hesab_No=" + $"{costumercode}")) + ")\r\n                          and CodeHsSanad is null and SaleSystemCode in (5,6) and CodeUserInsert=" + UserCode.NullIf<long>("null");
				await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new
				{
					AccDocumentCode = accDocumentSale.Code,
					TrsDocumentCode = TrsSanad.Code,
					FromDate = param.FromDate,
					ToDate = param.ToDate
				});
			}
		}
		// If no accounting document was inserted, this is the result of the treasury insert, or
		// the fresh ResultModel when nothing ran.
		return returnValue;
	}
}
