/*
 * Describes one article row: its debit and credit amounts, the account hierarchy from detail, cost
 * center and project up to group, currency amounts, document header fields and settlement amounts.
 * Print attributes tie properties to columns of the reports Articls, ShowArtiklHs and
 * SanadValtelixPlus, each given as a JSON array of report and column names. One property may go to
 * differently named columns in each report. Properties without a Print attribute take no part in
 * that mapping. RegDateLocal is the only computed member, and ArticleTurnoverDto extends this
 * class.
 */
using System;
using RENNOTIA.Valtelix.Application.Attribute;
using Utils;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
public class ArticleDto
{
        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"Code\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"Code\"}]")]
        public long Code { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"Radif\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"Radif\"}]")]
        public int Index { get; set; }

        /// <summary>
        /// The JSON names the report column, not the property, so the column here is spelled
        /// Summery in both reports while the property is Summary.
        /// </summary>
        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"Summery\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"Summery\"}]")]
        public string Summary { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"Badahkar\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"Badahkar\"}]")]
        public decimal Debit { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"Bastankar\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"Bastankar\"}]")]
        public decimal Credit { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"Hasab_No\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"Hasab_No\"}]")]
        public long? DetailAccountCode { get; set; }

        /// <summary>
        /// SanadValtelixPlus appears on only thirteen properties: the detail, cost center and
        /// project ids; group code and name; document number, auto code, reference code and
        /// summary; the issuer; both status flags; and the fiscal year.
        /// </summary>
        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"IdTf4\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"IdTf4\"},{\"ReportName\":\"SanadValtelixPlus\",\"ColumnName\":\"IdTf4\"}]")]
        public long? DetailAccountId { get; set; }

        /// <summary>
        /// The same property can map to differently named columns, here tName in Articls and
        /// NameTafsil4 in ShowArtiklHs.
        /// </summary>
        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"tName\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"NameTafsil4\"}]")]
        public string DetailAccountName { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"LatinNameT4\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"LatinNameT4\"}]")]
        public string DetailAccountLatinName { get; set; }

        /// <summary>
        /// Detail account group code and name have no Print attribute.
        /// </summary>
        public long? DetailAccountGroupCode { get; set; }
        public string DetailAccountGroupName { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"Mhazineh_No\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"Mhazineh_No\"}]")]
        public long? CostCenterAccountCode { get; set; }

        /// <summary>
        /// Pairs need not follow one order; here ShowArtiklHs comes last and uses IdTfMHazineh,
        /// while Articls and SanadValtelixPlus use IdTfMarkazHazineh.
        /// </summary>
        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"IdTfMarkazHazineh\"},{\"ReportName\":\"SanadValtelixPlus\",\"ColumnName\":\"IdTfMarkazHazineh\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"IdTfMHazineh\"}]")]
        public long? CostCenterAccountId { get; set; }
        /// <summary>
        /// Cost center name and Latin name are not mapped, unlike the detail account name and Latin
        /// name above.
        /// </summary>
        public string CostCenterAccountName { get; set; }
        public string CostCenterAccountLatinName { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"Project_No\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"Project_No\"}]")]
        public long? ProjectAccountCode { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"IdTfProject\"},{\"ReportName\":\"SanadValtelixPlus\",\"ColumnName\":\"IdTfProject\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"IdTfProject\"}]")]
        public long? ProjectAccountId { get; set; }
        /// <summary>
        /// Project name and Latin name are likewise unmapped.
        /// </summary>
        public string ProjectAccountName { get; set; }
        public string ProjectAccountLatinName { get; set; }

        /// <summary>
        /// Subsidiary code is nullable while the ledger and group codes below are not. A row may
        /// therefore carry no subsidiary code, but it always has ledger and group codes, which are
        /// zero when unset.
        /// </summary>
        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"Moain_No\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"Moain_No\"}]")]
        public long? SubsidiaryAccountCode { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"MName\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"NameMoain\"}]")]
        public string SubsidiaryAccountName { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"CodeKol\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"CodeKol\"}]")]
        public long LedgerAccountCode { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"KName\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"NameKol\"}]")]
        public string LedgerAccountName { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"Code_Group\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"Code_Group\"},{\"ReportName\":\"SanadValtelixPlus\",\"ColumnName\":\"GCode\"}]")]
        public long GroupAccountCode { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"GName\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"NameGrp\"},{\"ReportName\":\"SanadValtelixPlus\",\"ColumnName\":\"GName\"}]")]
        public string GroupAccountName { get; set; }

        /// <summary>
        /// Tracking code and date are plain strings with no report mapping.
        /// </summary>
        public string TrackingCode { get; set; }
        public string TrackingDate { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"BadahkarArz\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"BadahkarArz\"}]")]
        public decimal CurrencyDebit { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"BastankarArz\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"BastankarArz\"}]")]
        public decimal CurrencyCredit { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"CodeArz\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"CodeArz\"}]")]
        public long CurrencyTypeCode { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"NameArz\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"NameArz\"}]")]
        public string CurrencyTypeName { get; set; }
        /// <summary>
        /// The currency's decimal count has no report mapping.
        /// </summary>
        public int CurrencyTypeDecimalCount { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"ZaribArz\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"ZaribArz\"}]")]
        public decimal CurrencyRate { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"sanad_No\"},{\"ReportName\":\"SanadValtelixPlus\",\"ColumnName\":\"sanad_No\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"sanad_No\"}]")]
        public long DocumentNumber { get; set; }

        /// <summary>
        /// Maps to the same Articls column, sanad_No, as DocumentNumber, and to no other report; it
        /// is an int where DocumentNumber is a long.
        /// </summary>
        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"sanad_No\"}]")]
        public int ReferenceDocumentNumber { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"AutoCode\"},{\"ReportName\":\"SanadValtelixPlus\",\"ColumnName\":\"AutoCode\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"AutoCode\"}]")]
        public long DocumentAutoCode { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"AtfCode\"},{\"ReportName\":\"SanadValtelixPlus\",\"ColumnName\":\"AtfCode\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"AtfCode\"}]")]
        public long DocumentReferenceCode { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"DailyCode\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"DailyCode\"}]")]
        public long DocumentDailyCode { get; set; }
        /// <summary>
        /// Nullable and unmapped, unlike ReferenceDocumentNumber and DocumentReferenceCode.
        /// </summary>
        public long? ReferenceDocumentCode { get; set; }

        /// <summary>
        /// The string date in Doc_Date and the DateTime in Doc_DateM are separate settable values,
        /// and nothing here keeps them in step, unlike RegDateLocal below.
        /// </summary>
        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"Doc_Date\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"Doc_Date\"}]")]
        public string DocumentDateLocal { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"Doc_DateM\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"Doc_DateM\"}]")]
        public DateTime DocumentDate { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"doc_Name\"},{\"ReportName\":\"SanadValtelixPlus\",\"ColumnName\":\"doc_Name\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"doc_Name\"}]")]
        public string DocumentSummary { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"NameSanadType\"}]")]
        public string DocumentTypeName { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"SaderKonandeh\"},{\"ReportName\":\"SanadValtelixPlus\",\"ColumnName\":\"SaderKonandeh\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"SaderKonandeh\"}]")]
        public string IssuerUsername { get; set; }

        /// <summary>
        /// Flag names differ from their columns: IsCertained goes to Gatee and IsFinalized to
        /// IsSanadUpdated, in all three reports.
        /// </summary>
        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"Gatee\"},{\"ReportName\":\"SanadValtelixPlus\",\"ColumnName\":\"Gatee\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"Gatee\"}]")]
        public bool IsCertained { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"IsSanadUpdated\"},{\"ReportName\":\"SanadValtelixPlus\",\"ColumnName\":\"IsSanadUpdated\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"IsSanadUpdated\"}]")]
        public bool IsFinalized { get; set; }
        /// <summary>
        /// IsNote and IssuerSystemName have no report mapping.
        /// </summary>
        public bool IsNote { get; set; }
        public string IssuerSystemName { get; set; }

        [Print("[{\"ReportName\":\"Articls\",\"ColumnName\":\"SalMali\"},{\"ReportName\":\"SanadValtelixPlus\",\"ColumnName\":\"SalMali\"},{\"ReportName\":\"ShowArtiklHs\",\"ColumnName\":\"SalMali\"}]")]
        public short FiscalYear { get; set; }

        /// <summary>
        /// The bank discrepancy link and correspondent group fields have no report mapping.
        /// </summary>
        public long? BankDiscrepancyLinkCode { get; set; }
        public long? CorrespondentGroupCode { get; set; }
        public string CorrespondentGroupName { get; set; }

        /// <summary>
        /// Settlement amounts have no Print attribute and are zero when not set.
        /// </summary>
        public decimal SettledAmount { get; set; }
        public decimal RemainedAmount { get; set; }
        public DateTime RegDate { get; set; }
        /// <summary>
        /// Recomputed from RegDate through DateExtensions.GetSystemDate on every read, so it has no
        /// setter and always reflects the current RegDate. An unset RegDate is DateTime.MinValue
        /// and still goes through the conversion.
        /// </summary>
        public string RegDateLocal => DateExtensions.GetSystemDate(RegDate);
        /// <summary>
        /// ReferenceTbl and ReferenceKey are plain strings with no report mapping.
        /// </summary>
        public string ReferenceTbl { get; set; }
        public string ReferenceKey { get; set; }
}
