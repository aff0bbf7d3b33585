/*
 * Builds a printable cash-desk report for one session code as a single HTML page, passes it to
 * ConvertToPDfAsnc and returns that call's string result. PrintSandoghList first writes the header
 * rows of five tables: other receipts, cash, check, card reader and customer credit. It then walks
 * the payment rows from GetPosPaymentListAsync once, sending each row by its payment-type code
 * into one table and adding its amount to, or subtracting it from, that type's running total. Next
 * it loads the open/close record for the same code and builds a summary of expected, counted and
 * difference amounts, whose content depends on whether a finish date is set. Last, it closes every
 * table, appends per-table totals and a grand total, and joins header, tables and totals in a
 * fixed order.
 */
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Utils;
using System.Linq;
using Translate.SG.Gheyas.UI.Resources.Localization;
using Utils;

namespace RENNOTIA.Valtelix.UI.Services.v1
{
    public partial class SaleApi : BaseApi
    {
        /// <summary>
        /// POST endpoint that takes the session code in the request body. All markup is built by
        /// string concatenation in local variables and joined only at the end. Each table variable
        /// must therefore get its header, then its rows, then its closing tags, then its total, in
        /// that order, or the HTML nests wrongly.
        /// </summary>
        [HttpPost]
        public async Task<string> PrintSandoghList([FromBody] CodeParamModel model)
        {
            // CSS embedded in the page head. It defines the row and cell classes used below
            // (stbl-tr with odd or even, stbl-td) and sets the body to right-to-left with a
            // Persian font. That is why amount labels elsewhere carry an explicit direction:ltr,
            // so that digits, separators and minus signs read left to right.
            var style = " <style type='text/css'>\r\n         .div-header{\r\n        width:100%;\r\n        }\r\n        .div-mablagh{\r\n\r\n        margin-top:10px;\r\n        padding-top:10px;\r\n        border-top: 1px dashed #666;\r\n        background: #e1e1e1;\r\n        display:block;\r\n        }\r\n                .lbl-customer {\r\n                    font-size: 14pt;\r\n                    color: #464646;\r\n                    text-align: center;\r\n                    width: 60px;\r\n                }\r\n\r\n                .lbl-Riz {\r\n                    font-size: 14pt;\r\n                    color: #464646;\r\n                    text-align: right;\r\n                    width: 74px;\r\n                    margin-left: 5px;\r\n                }\r\n\r\n                .lbl-Riz1 {\r\n                    font-size: 14pt;\r\n                    color: #fff;\r\n                    width: 74px;\r\n                    margin-left: 5px;\r\n                }\r\n\r\n                form {\r\n                    font-size: 0;\r\n                }\r\n\r\n                .txt-Riz {\r\n                    font-size: 14pt;\r\n                    color: #464646;\r\n                    border: 1px solid #ccc;\r\n                    height: 24px;\r\n                    padding: 0 5px;\r\n                    margin-bottom: 10px;\r\n                }\r\n\r\n                .txt-customer {\r\n                    font-size: 14pt;\r\n                    color: #464646;\r\n                    border: 1px solid #ccc;\r\n                    height: 28px;\r\n                    padding: 0 5px;\r\n                    margin-top: 15px;\r\n                }\r\n\r\n                #tblSelectedRiz thead {\r\n                    display: block;\r\n                    width: 100%;\r\n                    background: #3c556d;\r\n                    color: #fff;\r\n                    text-align: right;\r\n                    overflow: auto;\r\n                }\r\n\r\n                #tblSelectedRiz tbody {\r\n            display: block;\r\n            width: 100%;\r\n            overflow: auto;\r\n        }\r\n                .stbl-td label {\r\n                    font-size: 14pt;\r\n                    font-weight: normal;\r\n                    white-space: nowrap;\r\n                }\r\n\r\n                .stbl-tr.even {\r\n                    background: #ecf0f1;\r\n                    font-size: 12pt;\r\n                    font-weight: normal;\r\n                    padding: 10px 0;\r\n                    display: block;\r\n                    height: 38px;\r\n                    border-bottom: 1px solid #e1e1e1;\r\n                }\r\n\r\n                .stbl-tr.odd {\r\n                    background: #fff;\r\n                    font-size: 12pt;\r\n                    font-weight: normal;\r\n                    padding: 10px 0;\r\n                    display: block;\r\n                    height: 38px;\r\n                    border-bottom: 1px solid #e1e1e1;\r\n                }\r\n\r\n                .stbl-tr .pTd {\r\n                    background: #e7ecef;\r\n                    width: 100px;\r\n                    border-bottom: 1px solid #e1e1e1;\r\n                    border-top: 1px solid #e1e1e1;\r\n                    min-height: 100px;\r\n                }\r\n\r\n                .stbl-td {\r\n                    display: inline-block;\r\n                    overflow: hidden;\r\n                }\r\n\r\n                .tbl-focused-row {\r\n                    background: #b3cdde !important;\r\n                }\r\n\r\n                #tblSelectedRiz {\r\n                    border: 1px solid #ccc;\r\n                }\r\n\r\n                 .lbl-Riz-riz {\r\n                    font-size: 14pt;\r\n                    width: 20%;\r\n                    height: 28px;\r\n                    display: inline-block;\r\n                    text-align: right;\r\n                    font-weight: 700;\r\n                }\r\n                ::-webkit-scrollbar {\r\n                    width: 5px;\r\n                }\r\n\r\n                ::-webkit-scrollbar-track {\r\n                    -webkit-box-shadow: inset 0 0 6px rgba(0,0,0,0.3);\r\n                }\r\n\r\n                ::-webkit-scrollbar-thumb {\r\n                    background-color: darkgray;\r\n                    outline: 1px solid slategrey;\r\n                }\r\n\r\n        body {\r\n            direction: rtl;\r\n            font-family: B Nazanin;\r\n        }\r\n\r\n            </style>";
            //check
            var tblCheck =
                "<label style='font-size:14pt;text-align:right; margin: 5px 0;display: block;'>" + _translate.DetailReceivingCheck + "</label><table id='tblSelectedRiz' style='width: 100%;margin-bottom:10px; '>";
            //header tbl check
            tblCheck += "<thead id='tblSelectedRizHead'><tr style='display: block; width:100%; padding: 5px 0; height: 38px;'>";
            // Header cells of the check table. The widths 20, 30, 30, 35, 30 and 60 mm add up to
            // 205 mm, and every other table's widths also add up to 205 mm, so all five tables
            // line up in one column. The data rows in case 2 repeat these widths so that each
            // value sits under its header.
            tblCheck +=
                "<td class='stbl-td' style='width: 20mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.DocumentNumber + "</label></td>";
            tblCheck +=
                "<td class='stbl-td' style='width: 30mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.CustomerName + "</label></td>";
            tblCheck +=
                "<td class='stbl-td' style='width: 30mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.Date + "</label></td>";
            tblCheck +=
                "<td class='stbl-td' style='width: 35mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.CheckNumber + "</label></td>";
            tblCheck +=
                "<td class='stbl-td' style='width: 30mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.InvoiceType + "</label></td>";
            // The price column floats left with left-aligned text, so in the right-to-left page
            // the amounts line up on the edge opposite the text columns.
            tblCheck +=
                "<td class='stbl-td' style='width: 60mm; float:left; text-align: left; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.Price + " </label></td>";
            // The tbody is left open here. Case 2 of the switch appends rows to it, and it is
            // closed only after the loop.
            tblCheck += "</tr></thead><tbody  id='tblSelectedRizBody' class='tblSelectedRizBody'>";

            //Customer credit
            var tblBed =
                "<label style='font-size:14pt;text-align:right; margin: 5px 0;display: block;'>" + _translate.DetailReceivingCustomerCredit + "</label><table id='tblSelectedRiz' style='width: 100%;margin-bottom:10px; '>";
            //tbl header bed
            tblBed += "<thead id='tblSelectedRizHead'><tr style='display: block;  width:100%;  padding: 5px 0; height: 38px;'>";
            // The customer-credit table has four columns. Its 95 mm name column equals 30 + 30 +
            // 35, the three middle columns of the check table, so the row still totals 205 mm.
            tblBed +=
                "<td class='stbl-td' style='width: 20mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.DocumentNumber + "</label></td>";
            tblBed +=
                "<td class='stbl-td' style='width: 95mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.CustomerName + "</label></td>";
            tblBed +=
                "<td class='stbl-td' style='width: 30mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.InvoiceType + "</label></td>";
            tblBed +=
                "<td class='stbl-td' style='width: 60mm; float:left; text-align: left; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.Price + "</label></td>";
            // The tbody stays open until the closing tags are appended after the summary block.
            tblBed += "</tr></thead><tbody  id='tblSelectedRizBody' class='tblSelectedRizBody'>";
            //Pos
            var tblPos =
                "<label style='font-size:14pt;text-align:right; margin: 5px 0;display: block;'>" + _translate.DetailReceivingCardReader + "</label><table id='tblSelectedRiz' style='width: 100%; margin-bottom:10px;'>";
            //tbl header Pos
            tblPos += "<thead id='tblSelectedRizHead'><tr style='display: block; width:100%;  padding: 5px 0; height: 38px;'>";
            // Card-reader table headers. They use the same widths as the check table (20, 30, 30,
            // 35, 30, 60 mm), but the third and fourth columns hold the bank and tracking code
            // instead of date and check number.
            tblPos +=
                "<td class='stbl-td' style='width: 20mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.DocumentNumber + "</label></td>";
            tblPos +=
                "<td class='stbl-td' style='width: 30mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.CustomerName + "</label></td>";
            tblPos +=
                "<td class='stbl-td' style='width: 30mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.BankCode + "</label></td>";
            tblPos +=
                "<td class='stbl-td' style='width: 35mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.TrackingCode + "</label></td>";
            tblPos +=
                "<td class='stbl-td' style='width: 30mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.InvoiceType + "</label></td>";
            tblPos +=
                "<td class='stbl-td' style='width: 60mm;  float:left; text-align: left; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.Price + "</label></td>";
            // Case 3 of the switch appends this table's rows.
            tblPos += "</tr></thead><tbody  id='tblSelectedRizBody' class='tblSelectedRizBody'>";
            //Naghd
            var tblNaghd = "<table id='tblSelectedRiz' style='width: 100%;margin-bottom:10px; '>";
            //header tbl Naghd
            tblNaghd += "<thead id='tblSelectedRizHead'><tr style='display: block;  width:100%;  padding: 5px 0; height: 38px;'>";
            // Unlike the other four tables, the cash table starts straight with the table element
            // and has no caption label. Its widths (20 + 95 + 30 + 60 mm) match the
            // customer-credit table.
            tblNaghd +=
                "<td class='stbl-td' style='width: 20mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.DocumentNumber + "</label></td>";
            tblNaghd +=
                "<td class='stbl-td' style='width: 95mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.CustomerName + "</label></td>";
            tblNaghd +=
                "<td class='stbl-td' style='width: 30mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.InvoiceType + "</label></td>";
            tblNaghd +=
                "<td class='stbl-td' style='width: 60mm;float:left; text-align: left; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.Price + "</label></td>";
            // Case 1 of the switch appends this table's rows.
            tblNaghd += "</tr></thead><tbody  id='tblSelectedRizBody' class='tblSelectedRizBody'>";
            //tblOther
            var tblOther =
                "<label style='font-size:14pt;text-align:right; margin: 5px 0;display: block;'>" + _translate.DetailReceivingCash + "</label><table id='tblSelectedRiz' style='width: 100%;margin-bottom:10px; '>";
            //tbl header tblOther
            tblOther += "<thead id='tblSelectedRizHead'><tr style='display: block;  width:100%;  padding: 5px 0; height: 38px;'>";

            // The other-receipts table has only two columns, 145 mm for the receive type and 60 mm
            // for the price, again 205 mm in total.
            tblOther +=
                "<td class='stbl-td' style='width: 145mm; text-align: right; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.ReceiveType + "</label></td>";
            tblOther +=
                "<td class='stbl-td' style='width: 60mm; float:left; text-align: left; display: inline-block; padding-right: 5px;margin-top: 10px;'>" +
                "<label class='lbl-sandogh-riz'>" + _translate.Price + "</label></td>";
            // The only body row this table gets is the initial-inventory row added inside the
            // non-empty branch below.
            tblOther += "</tr></thead><tbody  id='tblSelectedRizBody' class='tblSelectedRizBody'>";
            // Loads the payment rows for the requested code. The remaining arguments are passed as
            // two empty strings and -1 exactly as shown.
            var lst = await _saleServices.GetPosPaymentListAsync(model.Code, "", "", -1);

            // One counter per table, so each table alternates its row stripes on its own, starting
            // from its first row.
            int naghdCount = 0, posCount = 0, checkCount = 0;
            // Running totals per payment type, plus the opening balance. All start at zero, so an
            // empty list leaves every total at zero.
            decimal naghd = default, pos = default, check = default, bed = default, mojodiAvaliye = default;
            // The summary grid and header fragments start empty. The open/close branches below
            // fill them, and they are then joined into the page header.
            var allSum = "";
            var userName = "";
            var storeName = "";
            var startDate = "";
            var endDate = "";
            // With no payment rows, the initial-inventory row and all data rows are skipped.
            // mojodiAvaliye stays 0, so the expected amount below reduces to 0 + 0.
            if (lst.Count > 0)
            {
                // The initial-inventory row always uses the even stripe class, independent of the
                // counters used by the other tables.
                tblOther += "<tr class='stbl-tr even' style='display: block; width: 100%; padding: 5px 0; height: 38px;'>";
                tblOther +=
                    "<td class='stbl-td' style='width: 145mm; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                    "<label class='lbl-sandogh-riz'>" + _translate.SalesCashDeskInitialInventory + "</label>" +
                    "</td>";
                // The list is non-empty here, so FirstOrDefault returns the first row's
                // StartBalance. The opening balance is taken from that single row only, not summed
                // over the list.
                tblOther +=
                    "<td class='stbl-td' style='width: 60mm; float:left; text-align: left; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                    "<label class='lbl-sandogh-riz'>" + lst.Select(c => c.StartBalance).FirstOrDefault().ToNumber(0) +
                    " </label></td>";
                tblOther += "</tr>";
                // The same opening balance is kept as a number, because it is the base of the
                // expected cash amount computed after the loop.
                mojodiAvaliye = lst.Select(c => c.StartBalance).FirstOrDefault();
                // Single pass over the rows. Rows whose CodeNoeePardakht is not 1, 2 or 3 match no
                // case, so they appear in no table and count toward no total.
                foreach (var item in lst)
                    switch (item.CodeNoeePardakht)
                    {
                        // Cash payments go to the cash table and the naghd total.
                        case 1:
                            // Striping: with count 0 the row gets odd and with 1 it gets even. The
                            // first, third and fifth cash rows are odd, and the rows in between
                            // are even.
                            if (naghdCount % 2 == 0)
                                tblNaghd += "<tr class='stbl-tr odd' style='display: block; width: 100%; padding: 5px 0; height: 38px;'>";
                            else
                                tblNaghd +=
                                    "<tr class='stbl-tr even' style='display: block; width: 100%; padding: 5px 0; height: 38px;'>";
                            tblNaghd +=
                                "<td class='stbl-td' style='width: 20mm; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                "<label class='lbl-sandogh-riz'>" + item.Code.ToString() + "</label></td>";

                            // Here the counter is incremented before the refund branch, while the
                            // check and card cases increment at the end. Each case increments
                            // exactly once per row, so the stripe sequence is the same.
                            naghdCount++;
                            // A row whose MoadelBa equals the ReturnSale document type, converted
                            // through ToInt(-1), is treated as a refund. It is labelled as a
                            // return and its amount is subtracted instead of added.
                            if (item.MoadelBa == EnumManager.DocumentTypeParentCode.ReturnSale.ToInt(-1))
                            {
                                // Customer name in the 95 mm column, matching the cash header
                                // width.
                                tblNaghd +=
                                    "<td class='stbl-td' style='width: 95mm; float:right; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                    "<label class='lbl-sandogh-riz'>" + item.NameTarafH + " </label></td>";
                                tblNaghd +=
                                    "<td class='stbl-td' style='width: 30mm; float:right; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                    "<label class='lbl-sandogh-riz'>" + _translate.ReturnFromSale + " </label></td>";
                                // The minus sign is appended after the formatted amount, so a
                                // refund reads as the amount followed by a dash in the printed
                                // row.
                                tblNaghd +=
                                    "<td class='stbl-td' style='width: 60mm; float:left; text-align: left; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                    "<label class='lbl-sandogh-riz'>" + item.Mablagh.ToNumber(0) + "- </label></td>";
                                tblNaghd += "</tr>";
                                // Subtracting keeps the total net. For example, a sale of 50,000
                                // and a return of 10,000 leave naghd at 40,000.
                                naghd -= item.Mablagh;
                            }
                            else
                            {
                                // Ordinary sale rows fill the same three cells as refunds, but
                                // with the sale label and an unsigned amount.
                                tblNaghd +=
                                    "<td class='stbl-td' style='width: 95mm; float:right; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                    "<label class='lbl-sandogh-riz'>" + item.NameTarafH + " </label></td>";
                                tblNaghd +=
                                    "<td class='stbl-td' style='width: 30mm; float:right; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                    "<label class='lbl-sandogh-riz'>" + _translate.Sale + " </label></td>";
                                tblNaghd +=
                                    "<td class='stbl-td' style='width: 60mm; float:left; text-align: left; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                    "<label class='lbl-sandogh-riz'>" + item.Mablagh.ToNumber(0) + " </label></td>";
                                tblNaghd += "</tr>";
                                // Sale amounts add to the cash total, which is the only running
                                // total that feeds the expected drawer amount.
                                naghd += item.Mablagh;
                            }

                            break;
                        // Check payments go to the check table and the check total.
                        case 2:
                            if (checkCount % 2 == 0)
                                tblCheck += "<tr class='stbl-tr odd' style='display: block; width: 100%; padding: 5px 0; height: 38px;'>";
                            else
                                tblCheck +=
                                    "<tr class='stbl-tr even' style='display: block; width: 100%; padding: 5px 0; height: 38px;'>";
                            // Document code cell, 20 mm, the same first column as every other
                            // table.
                            tblCheck +=
                                "<td class='stbl-td' style='width: 20mm; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                "<label class='lbl-sandogh-riz'>" + item.Code.ToString() + "</label></td>";
                            tblCheck +=
                                "<td class='stbl-td' style='width: 30mm; float:right; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                "<label class='lbl-sandogh-riz'>" + item.NameTarafH + " </label></td>";
                            // DatePeigiri fills the column headed Date.
                            tblCheck +=
                                "<td class='stbl-td' style='width: 30mm; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                "<label class='lbl-sandogh-riz'>" + item.DatePeigiri + "</label></td>";
                            // CodePeigiri fills the column headed as the check number.
                            tblCheck +=
                                "<td class='stbl-td' style='width: 35mm; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                "<label class='lbl-sandogh-riz'>" + item.CodePeigiri + "</label></td>";
                            // Same refund test as for cash. A return is labelled as such, shown
                            // with a trailing minus and subtracted from the check total.
                            if (item.MoadelBa == EnumManager.DocumentTypeParentCode.ReturnSale.ToInt(-1))
                            {
                                tblCheck +=
                                    "<td class='stbl-td' style='width: 30mm; float:right; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                    "<label class='lbl-sandogh-riz'>" + _translate.ReturnFromSale + " </label></td>";
                                tblCheck +=
                                    "<td class='stbl-td' style='width: 60mm; float:left; text-align: left; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                    "<label class='lbl-sandogh-riz'>" + item.Mablagh.ToNumber(0) + "- </label></td>";
                                tblCheck += "</tr>";
                                // For example, checks of 30,000 and 5,000 with the second one a
                                // return give a check total of 25,000.
                                check -= item.Mablagh;
                            }
                            else
                            {
                                tblCheck +=
                                    "<td class='stbl-td' style='width: 30mm; float:right; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                    "<label class='lbl-sandogh-riz'>" + _translate.Sale + " </label></td>";
                                tblCheck +=
                                    "<td class='stbl-td' style='width: 60mm; float:left; text-align: left; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                    "<label class='lbl-sandogh-riz'>" + item.Mablagh.ToNumber(0) + " </label></td>";
                                tblCheck += "</tr>";
                                // Non-return checks add their full amount to the check total.
                                check += item.Mablagh;
                            }

                            // Counted after the row is complete, which alternates the next check
                            // row's stripe.
                            checkCount++;
                            break;
                        // Card-reader payments go to the pos table and the pos total.
                        case 3:
                            if (posCount % 2 == 0)
                                tblPos += "<tr class='stbl-tr odd' style='display: block; width: 100%; padding: 5px 0; height: 38px;'>";
                            else
                                tblPos +=
                                    "<tr class='stbl-tr even' style='display: block; width: 100%; padding: 5px 0; height: 38px;'>";
                            // Document code cell, 20 mm wide, matching the card-reader header.
                            tblPos +=
                                "<td class='stbl-td' style='width: 20mm; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                "<label class='lbl-sandogh-riz'>" + item.Code.ToString() + "</label></td>";
                            tblPos +=
                                "<td class='stbl-td' style='width: 30mm; float:right; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                "<label class='lbl-sandogh-riz'>" + item.NameTarafH + " </label></td>";
                            // NameBank fills the column headed BankCode.
                            tblPos +=
                                "<td class='stbl-td' style='width: 30mm; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                "<label class='lbl-sandogh-riz'>" + item.NameBank + "</label></td>";
                            // CodePeigiri fills the column headed as the tracking code, the same
                            // field that the check table shows under the check number.
                            tblPos +=
                                "<td class='stbl-td' style='width: 35mm; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                "<label class='lbl-sandogh-riz'>" + item.CodePeigiri + "</label></td>";
                            // Same refund test as the other cases. Returns are shown with a
                            // trailing minus and subtracted from the pos total.
                            if (item.MoadelBa == EnumManager.DocumentTypeParentCode.ReturnSale.ToInt(-1))
                            {
                                tblPos +=
                                    "<td class='stbl-td' style='width: 30mm; float:right;; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                    "<label class='lbl-sandogh-riz'>" + _translate.ReturnFromSale + " </label></td>";
                                tblPos +=
                                    "<td class='stbl-td' style='width: 60mm; float:left; text-align: left; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                    "<label class='lbl-sandogh-riz'>" + item.Mablagh.ToNumber(0) + "- </label></td>";
                                tblPos += "</tr>";
                                // The pos total is net of refunds, so it can be negative if
                                // returns exceed sales.
                                pos -= item.Mablagh;
                            }
                            else
                            {
                                tblPos +=
                                    "<td class='stbl-td' style='width: 30mm; float:right; text-align: right; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                    "<label class='lbl-sandogh-riz'>" + _translate.Sale + " </label></td>";
                                tblPos +=
                                    "<td class='stbl-td' style='width: 60mm; float:left; text-align: left; display: inline-block; padding-right: 5px; margin-top: 10px;'>" +
                                    "<label class='lbl-sandogh-riz'>" + item.Mablagh.ToNumber(0) + " </label></td>";
                                tblPos += "</tr>";
                                // Non-return card payments add their full amount to the pos total.
                                pos += item.Mablagh;
                            }

                            // Counted after the row is complete, which alternates the next card
                            // row's stripe.
                            posCount++;
                            break;
                    }
            }

            // Expected drawer amount = opening balance + net cash. Check and card totals do not
            // enter it. For example, 100,000 + 40,000 gives 140,000.
            var moredeEntezar = mojodiAvaliye + naghd;
            decimal shomareshShode = default;
            // Loads open/close records for the current login's user code, narrowed by a filter
            // clause on Code equal to the requested code.
            var result = await _saleServices.GetAllPosOpenCloseListAsync(new List<long> { LoginInfo.UserCode.ToLong() },
                filterCaluse: "Where Code=" + model.Code);
            // The closed-session branch runs only when at least one record came back and the first
            // one has a finish date, as judged by IsNotEmpty. Otherwise, including when no record
            // came back, the else branch shows placeholders.
            if (result.Count > 0 && result.First().FinishDate.IsNotEmpty())
            {
                shomareshShode = default;
                // Sums Naghd_Inclose over every returned record, not only the first one, to get
                // the counted cash.
                shomareshShode += result.Sum(x => x.Naghd_Inclose);
                // Difference = counted - expected. Counted 150,000 against expected 140,000 gives
                // 10,000, and counted 130,000 gives -10,000.
                var ekhtelaf = shomareshShode - moredeEntezar;
                // Three captions, each 33.33% wide, are followed by three value cells. The
                // inline-block divs wrap into a two-row grid with each value under its caption.
                allSum +=
                    "<div style='display:inline-block; width:33.33%;background: #e1e1e1;'><label style='color:#666;font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:rtl;'>" +
                    _translate.SumExpectedCashDeskAmount + ": </label></div>";
                allSum +=
                    "<div style='display:inline-block; width:33.33%;background: #e1e1e1; text-align:center;' ><label style='color:#666;font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:rtl;'>" +
                    _translate.SumCashDeskCountedAmount + ": </label></div>";
                allSum +=
                    "<div style='display:inline-block; width:33.33%;background: #e1e1e1; text-align:left;'><label style='color:#666;font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:rtl;'>" +
                    _translate.SumCashDeskDisputedAmount + ": </label></div>";
                // The custom format "#,##" renders zero as an empty string, so the conditional
                // prints "0" instead. A non-zero value such as 140000 prints as 140,000 under a
                // culture that groups with commas.
                allSum +=
                    "<div style='display:inline-block; width:33.33%;background: #e1e1e1;text-align:right;'><label style='font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:ltr;padding-right:50px;'> " +
                    (moredeEntezar != 0 ? moredeEntezar.ToString("#,##") : "0") + "</label></div>";
                // The counted total uses the same zero guard and centred cell as the middle
                // caption.
                allSum +=
                    "<div style='display:inline-block; width:33.33%;background: #e1e1e1; text-align:center;'><label style='font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:ltr;'>" +
                    (shomareshShode != 0 ? shomareshShode.ToString("#,##") : "0") + "</label></div>";
                // A negative difference keeps its sign, so -10000 prints as -10,000. The larger
                // right padding shifts it under the third caption.
                allSum +=
                    "<div style='display:inline-block; width:33.33%;background: #e1e1e1;text-align:right; '><label style='font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:ltr;padding-right:150px;'> " +
                    (ekhtelaf != 0 ? ekhtelaf.ToString("#,##") : "0") + "</label></div>";
                // The opening time is taken from the first returned record only.
                startDate = "<div style='display:inline-block; width:50%;background: #e1e1e1;'>" +
                            "<label style='color:#666;font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:rtl;'>" +
                            _translate.TimeOpenCashRegister + ": </label>" + "<label style='font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:ltr;'> " +
                            result.Select(c => c.StartDate).FirstOrDefault() + "</label></div>";
                // The closing time is also from the first record. This branch is reached only when
                // that record's FinishDate is non-empty.
                endDate = "<div style='display:inline-block; width:50%;background:   #e1e1e1;'>" +
                          "<label style='color:#666;font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:rtl;'>" +
                          _translate.TimeClosingCashRegister + ": </label>" + "<label style='font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:ltr;'> " +
                          result.Select(c => c.FinishDate).FirstOrDefault() + "</label></div>";
                // The cash-desk user name comes from the first returned record.
                userName = "<div style='display:inline-block; width:50%;background:  #e1e1e1;'>" +
                           "<label style='color:#666;font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:rtl;'>" +
                           _translate.CashDeskUser + ": </label>" + "<label style='font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:ltr;'> " +
                           result.Select(c => c.UserName).FirstOrDefault() + "</label></div>";
            }
            else
            {
                // For an open session, or when no record came back, the three captions are still
                // printed so that the grid layout stays the same.
                allSum +=
                    "<div style='display:inline-block; width:33.33%;background: #e1e1e1;text-align:right;'><label style='color:#666;font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:rtl;'>" +
                    _translate.SumExpectedCashDeskAmount + ": </label></div>";
                allSum +=
                    "<div style='display:inline-block; width:33.33%;background: #e1e1e1;text-align:center;'><label style='color:#666;font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:rtl;'>" +
                    _translate.SumCashDeskCountedAmount + ": </label></div>";
                allSum +=
                    "<div style='display:inline-block; width:33.33%;background: #e1e1e1;text-align:left;'><label style='color:#666;font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:rtl;'>" +
                    _translate.SumCashDeskDisputedAmount + ": </label></div>";
                // The expected amount can still be shown, because it depends only on the payment
                // rows, not on the open/close record.
                allSum +=
                    "<div style='display:inline-block; width:33.33%;background: #e1e1e1;text-align:center;'><label style='font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:ltr;'> " +
                    (moredeEntezar != 0 ? moredeEntezar.ToString("#,##") : "0") + "</label></div>";
                // No count exists yet, so the counted and difference cells show "---" instead of
                // numbers.
                allSum +=
                    "<div style='display:inline-block; width:33.33%;background: #e1e1e1;text-align:center;'><label style='font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:ltr;'>---</label></div>";
                allSum +=
                    "<div style='display:inline-block; width:33.33%;background: #e1e1e1;text-align:center;'><label style='font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:ltr;'> ---</label></div>";
                // If no record came back, FirstOrDefault yields the element type's default, and
                // that value is concatenated into the label.
                startDate = "<div style='display:inline-block; width:50%;background: #e1e1e1;'>" +
                            "<label style='color:#666;font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:rtl;'>" +
                            _translate.TimeOpenCashRegister + ": </label>" + "<label style='font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:ltr;'> " +
                            result.Select(c => c.StartDate).FirstOrDefault() + "</label></div>";
                // The closing time is a fixed "---", because this branch covers sessions without a
                // finish date.
                endDate = "<div style='display:inline-block; width:50%;background: #e1e1e1;'>" +
                          "<label style='color:#666;font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:rtl;'>" +
                          _translate.TimeClosingCashRegister + ": </label>" + "<label style='font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:ltr;'> ---</label></div>";
                // The user name is taken from the first record, the same way as in the closed
                // branch.
                userName = "<div style='display:inline-block; width:50%;background: #e1e1e1;'>" +
                           "<label style='color:#666;font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:rtl;'>" +
                           _translate.CashDeskUser + ": </label>" + "<label style='font-size:14pt;text-align:right; margin: 5px 0;display: inline-block;direction:ltr;'> " +
                           result.Select(c => c.UserName).FirstOrDefault() + "</label></div>";
            }

            // Closing tags are appended before the totals, so each total div follows its table
            // instead of landing inside the tbody.
            tblCheck += "</tbody></table>";
            tblPos += "</tbody></table>";
            tblBed += "</tbody></table>";
            tblNaghd += "</tbody></table>";
            tblOther += "</tbody></table>";
            // Both labels float left. The first float, the amount, goes to the far left and the
            // caption sits right of it, so right-to-left readers see the caption and then the
            // amount.
            tblNaghd += "<div style='width:100%; display:inline-block;'>" +
                        "<label style='font-size:14pt;float:left;text-align:left;vertical-algin:top; margin:  0;display:inline-block;direction:ltr;'>" +
                        naghd.ToString("#,##") + "</label>" + "<label style='font-size:14pt;vertical-algin:top; float:left;text-align:left; margin: 0;display: block;'>" +
                        _translate.TotalReceivedCash + ": </label></div>";
            // Check total, using the same two-label float layout as the cash total.
            tblCheck += "<div style='width:100%; display:inline-block;'>" + "<label style='font-size:14pt;float:left;text-align:left;vertical-algin:top;  margin:  0;display:inline-block;direction:ltr;'>" +
                        check.ToString("#,##") + "</label>" + "<label style='font-size:14pt;vertical-algin:top; float:left;text-align:left; margin: 0;display: block;'>" +
                        _translate.TotalReceivedCheck + ": </label></div>";
            // Card-reader total, using the same layout.
            tblPos += "<div style='width:100%; display:inline-block;'>" + "<label style='font-size:14pt;float:left;text-align:left;vertical-algin:top;  margin:  0;display:inline-block;direction:ltr;'>" +
                      pos.ToString("#,##") + "</label>" + "<label style='font-size:14pt;vertical-algin:top; float:left;text-align:left; margin:  0;display: block;'>" +
                      _translate.TotalReceivedCardReader + ": </label></div>";
            // Customer-credit total, using the same layout.
            tblBed += "<div style='width:100%; display:inline-block;'>" + "<label style='font-size:14pt;float:left;text-align:left;vertical-algin:top;  margin:  0;display:inline-block;direction:ltr;'>" +
                      bed.ToString("#,##") + "</label>" + "<label style='font-size:14pt;vertical-algin:top; float:left;text-align:left; margin:  0;display: block;'>" +
                      _translate.TotalReceivedCustomerCredit + ": </label></div>";
            // The page head links an external stylesheet and then embeds the style block. The
            // outer div sets right-to-left direction and the font again for the whole report body.
            var finalList = "<html><head><link href='assets/css/pages/office/fontlists.css' rel='stylesheet' />" +
                            " " + style + "</head> <body ><div style='text-align:right; direction:rtl;font-family:B Nazanin;'>";
            // The header block holds store, user, opening and closing time fragments, followed by
            // the summary grid inside div-mablagh, which adds a dashed top border.
            var header = "<div class='div-header' style='display:block;margin-bottom:50px;'> <div style='padding:20px;background: #e1e1e1; display:block;margin-bottom:50px;'>" + storeName + userName + startDate + endDate +
                         "<div class='div-mablagh'>" + allSum + "</div></div></div>";
            finalList += header;
            // Section order in the printout: other receipts (opening balance), then cash, checks,
            // card reader and customer credit.
            finalList += tblOther;
            finalList += tblNaghd;
            finalList += tblCheck;
            finalList += tblPos;
            finalList += tblBed;

            // The outer right-to-left div is closed before the grand total, so the grand total is
            // placed outside that wrapper.
            finalList += "</div>";
            // Grand total of all four payment totals. For example, cash 40,000, checks 25,000,
            // card 60,000 and no credit give 125,000.
            finalList += "<div style='width:100%; display:inline-block;font-weight:700;'>" +
                         "<label style='font-size:14pt;float:left;text-align:left; margin: 5px 0;display:inline-block;font-weight:700;direction:ltr;'>" +
                         (naghd + check + pos + bed).ToString("#,##") + "</label>" + "<label style='font-size:14pt;float:left;text-align:left; margin: 5px 0;display: block;'>" +
                         _translate.TotalReceived + ": </label></div>";
            // Closes body and html, which completes the page that goes to the converter.
            finalList += "</body></html> ";
            // The assembled HTML goes to ConvertToPDfAsnc as the second argument, with empty
            // strings for the first and third. Its string result is the endpoint's response.
            return await ConvertToPDfAsnc("", finalList, "");
        }
    }
}
