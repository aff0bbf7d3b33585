/*
 * Holds tax-invoice actions of the v1 Sale controller plus one that reads an uploaded key file.
 * InqueryTaxFactor selects this year's invoices that have a reference number but no final tax id,
 * sends the inquiry through the mediator, then turns each returned status into one batch of SQL
 * updates. RemoveFailTaxFactor clears the reference of invoices left in an error state so they can
 * be sent again. Both tax actions share LoginInfo.CurrentYear and fall back to today's Persian
 * date when ToDateLocal is invalid.
 */
using System.Threading.Tasks;
using Utils;
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Dal;
using RENNOTIA.Valtelix.UI.Services.Base;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.UI.Models.Sale;
using System.Text;
using System.IO;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using System.Linq;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Data;
using ClosedXML.Excel;

namespace RENNOTIA.Valtelix.UI.Services.v1
{
    public partial class SaleApi : BaseApi
    {

        
        [ApiExplorerSettings(IgnoreApi = true)]
        [HttpPost]
        public async Task<string> ReadPrivateKey([FromBody] FileParamModel model)
        {
            try
            {
                var directory = ContextManager.WebRootPath;
                var folderPath = Path.Combine(directory);
                // The bytes are written to a file named after the lock serial, read back as lines
                // and then deleted.
                File.WriteAllBytes($"{folderPath}\\{LoginInfo!.LockSerial}.key", model.File);

                string[] privateKeyAllLines = File.ReadAllLines($"{folderPath}\\{LoginInfo!.LockSerial}.key");

                // Lines containing "PRIVATE KEY" are dropped and the remaining lines joined, so a
                // header line, two body lines "AB" and "CD" and a footer line give "ABCD".
                string privateKey = privateKeyAllLines.Where(x=> !x.Contains("PRIVATE KEY")).Join("");

                File.Delete($"{folderPath}\\{LoginInfo!.LockSerial}.key");

                return privateKey;

            }
            catch (Exception ex)
            {
                // Any failure goes to RaiseError with the translated message, the exception text
                // and the code from GetErrorNumber.
                ErrorApiModel errorApi = new ErrorApiModel
                {
                    Message = _translate.ErrorPerformingOperation,
                    Description = ex.Message,
                    ErrorCode = GetErrorNumber(ex)
                };
                return RaiseError<string>(errorApi);
            }
        }
        

        [HttpPost]
        public async Task<BaseCommandResponse<List<InquiryResultDto>>> InqueryTaxFactor([FromBody] InquiryTaxFactorParamModel model)
        {
            if (!model.ToDateLocal.IsValidDate())
                model.ToDateLocal = DateExtensions.GetPersianDate(DateTime.Now);

            var currentYear = LoginInfo!.CurrentYear;
            // A null TaxId counts as length 0. A TaxId of 'Pending', 7 characters, is under 10, so
            // pending invoices are inquired again. Dates compare as strings on their first ten
            // characters, so both sides need the same fixed-width format.
            var referenceCommand = $@"SELECT F.IdFactor, 
       F.TaxReferenceNumber,
       F.TmpTaxId
  FROM Gn_TaxFactor F 
 WHERE SalMali={currentYear} 
   AND LEN(ISNULL(TaxId,Space(0))) < 10
   AND TaxReferenceNumber IS NOT NULL 
   AND Left(DateFactor,10)<='{model.ToDateLocal.Replace("'", "''")}'";

            var serials = await RepositoryServices.RunGetTempDataSetAsync<TaxInquiryModel>(ConnectionManager.GetConnection()!,referenceCommand);

            var referenceNumbers = serials.Select(x => x.TaxReferenceNumber).ToList();

            var response = await  _mediator!.Send(new InquiryInvoiceCommand() { ToDate = model.ToDateLocal.GetSystemDate(), IsFromXls = true });
            var strBuilder = new StringBuilder();

            if (response.Data != null)
            {
                foreach (var item in response.Data)
                {
                    // Every reference in the reply must match a selected row; First throws when
                    // none does.
                    var factor = serials.First(m=>m.TaxReferenceNumber == item.ReferenceNumber); 
                    // On success, the earlier TmpTaxId becomes TaxId and the confirmation id is
                    // stored as the new TmpTaxId. Old errors for the reference are removed.
                    if (item.Status == "SUCCESS")
                    {
                        strBuilder.AppendLine($@"UPDATE Gn_TaxFactor 
   SET TaxId = {factor.TmpTaxId.NullIf()} 
      ,TmpTaxId = {item.Result.confirmationReferenceId.NullIf()} 
 WHERE TaxReferenceNumber = {item.ReferenceNumber.NullIf()}
   AND SalMali = {LoginInfo!.CurrentYear}

DELETE From TaxError 
 WHERE ReferenceNumber = {item.ReferenceNumber.NullIf()}
");
                    }
                    else if (item.Status == "FAILED")
                    {
                        // Each error of a failed invoice gets its own TaxError row, with double
                        // quotes stripped from the message and the code.
                        var errors = item.Result.error;
                        for (int i = 0; i < errors.Count; i++)
                        {
                            var error = errors[i];

                            strBuilder.AppendLine($@" INSERT INTO TaxError 
            (SalMali
            ,FactorSerial
            ,ReferenceNumber
            ,ErrorMessage
            ,ErrorCode)
      VALUES 
            ({LoginInfo!.CurrentYear}
            ,{factor.Code}
            ,{item.ReferenceNumber.NullIf()}
            ,{error.msg.Replace("\"","").NullIf()}
            ,{error.code.Replace("\"","").NullIf()})                   
");

                        }
                    }
                    else if (item.Status == "PENDING")
                    {
                        strBuilder.AppendLine($@"UPDATE Gn_TaxFactor 
   SET TaxId = 'Pending'
 WHERE TaxReferenceNumber = {item.ReferenceNumber.NullIf()}
   AND SalMali = {LoginInfo!.CurrentYear}

DELETE From TaxError 
 WHERE ReferenceNumber = {item.ReferenceNumber.NullIf()}
");
                    }

                } 
                // The database is called only when at least one statement was built.
                if(strBuilder.IsNotEmpty())
                    await RepositoryServices.RunExecuteCommandWithTranAsync(ConnectionManager.GetConnection()!, strBuilder.ToString());
            }

            // The mediator's reply is returned whether or not any rows were updated.
            return response;
        }

        [HttpPost]
        public async Task RemoveFailTaxFactor([FromBody] InquiryTaxFactorParamModel model)
        {
            if (!model.ToDateLocal.IsValidDate())
                model.ToDateLocal = DateExtensions.GetPersianDate(DateTime.Now);

            // The UPDATE has to run before the DELETE, because the DELETE finds the invoices by
            // the TaxId the UPDATE has just set to NULL.
            var sqlCommand = @"UPDATE F 
   SET TaxReferenceNumber = NULL
      ,TaxId = NULL 
  FROM Gn_TaxFactor F 
 WHERE SalMali=@SalMali 
   AND Left(DateFactor,10)<=@ToDate
   AND (TaxId='error' OR TaxId='failed' OR TaxId like '%found%' OR IdFactor IN (SELECT FactorSerial FROM TaxError WHERE SalMali=@SalMali)) 
DELETE FROM TaxError 
 WHERE SalMali=@SalMali 
   AND FactorSerial IN (SELECT IdFactor FROM Gn_TaxFactor F WHERE TaxId IS NULL AND SalMali=@SalMali AND Left(DateFactor,10)<=@ToDate) ";
                    
            await RepositoryServices.RunExecuteCommandWithTranAsync(ConnectionManager.GetConnection()!, sqlCommand,
                new { SalMali = LoginInfo!.CurrentYear, ToDate = model.ToDateLocal });
        }
        
    }
}
