/*
 * Runs a local console program, Console/RENNOTIA.Valtelix.Tax.exe under the current directory, to
 * send invoices, inquire on reference numbers, look up an economic code and test the connection.
 * Each method builds a positional argument list that starts with the operation name, then the
 * decoded memory id and the private key. Send and inquiry first write their input as JSON to a
 * uniquely named file under wwwroot/temp_attachment and pass its path. The program's whole
 * standard output is then read: text starting with "error:" is a failure message, and anything
 * else is parsed as JSON for the result.
 */
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Responses;
using System.Diagnostics;
using System.Text.Json;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Services;

internal class TaxDirectService : ITaxDirectService
{
    public async Task<BaseCommandResponse<List<SendInvoiceResultDto>>> SendAsync(List<TaxHeader> invoices,
        string memoryId, string privateKey, string taxApi)
    {
        var result = new BaseCommandResponse<List<SendInvoiceResultDto>>();
        var currentDirectory = Directory.GetCurrentDirectory();
        var invoicesJson = JsonSerializer.Serialize(invoices);
        // A new Guid per call keeps concurrent calls from sharing a file; the folder must already
        // exist or WriteAllText throws.
        var filePath = Path.Combine(currentDirectory, "wwwroot", "temp_attachment", Guid.NewGuid().ToString());
        File.WriteAllText(filePath, invoicesJson);
        // Keys starting with "MIIE" are passed unchanged, and any other value goes through
        // DecodeStringDotNet first; the memory id is always decoded.
        var pvkey = privateKey.StartsWith("MIIE") ? privateKey : privateKey.DecodeStringDotNet();
        // Positions matter: operation, memory id, key, input file path, API address.
        string[] commands = ["SEND", memoryId.DecodeStringDotNet(), pvkey, filePath, taxApi];
        var processStartInfo = new ProcessStartInfo
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            FileName = Path.Combine(currentDirectory, "Console", "RENNOTIA.Valtelix.Tax.exe")
        };
        foreach (var command in commands)
            processStartInfo.ArgumentList.Add(command);
        var process = new Process { StartInfo = processStartInfo };
        process.Start();

        // Completes only when the program closes its output, so the full text is handled as one
        // response.
        var data = await process.StandardOutput.ReadToEndAsync();
        try
        {
            if (!data.StartsWith("error:"))
            {
                result.Data = JsonSerializer.Deserialize<List<SendInvoiceResultDto>>(data);
                if (result.Data != null && result.Data.Any())
                    foreach (var item in result.Data)
                        if (item.ReferenceNumber != null && item.ReferenceNumber.Length < 3) item.ReferenceNumber = null;
            }

            if (data.StartsWith("error:"))
            {
                result.Error = true;
                // Replace removes every "error:" occurrence, not just the prefix; "error:timeout"
                // gives the message "timeout".
                result.Message = data.Replace("error:", "");
                return result;
            }

            var split = data.Split(":");
            if (split.Length > 0 && split[0] == "error")
            {
                result.Error = true;
                result.Message = split[1];
                return result;
            }
        }
        catch (Exception ex)
        {
            // Reached when non-error output is not valid JSON; the exception message is appended
            // to a fixed text.
            result.Error = true;
            result.Message = "error:" + "خطا در خواندن اطلاعات سرویس" + ex.Message;
            return result;
        }

        return result;
    }

    public async Task<BaseCommandResponse<List<InquiryResultDto>>> InquiryAsync(List<string> referenceNumbers,
        string memoryId, string privateKey, string taxApi)
    {
        var result = new BaseCommandResponse<List<InquiryResultDto>>();
        var currentDirectory = Directory.GetCurrentDirectory();
        var invoicesJson = JsonSerializer.Serialize(referenceNumbers);
        var filePath = Path.Combine(currentDirectory, "wwwroot", "temp_attachment", Guid.NewGuid().ToString());
        File.WriteAllText(filePath, invoicesJson);
        var pvkey = privateKey.StartsWith("MIIE") ? privateKey : privateKey.DecodeStringDotNet();
        string[] commands = ["INQUIRY", memoryId.DecodeStringDotNet(), pvkey, filePath, taxApi];
        var processStartInfo = new ProcessStartInfo
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            FileName = Path.Combine(currentDirectory, "Console", "RENNOTIA.Valtelix.Tax.exe")
        };
        foreach (var command in commands)
            processStartInfo.ArgumentList.Add(command);
        var process = new Process { StartInfo = processStartInfo };
        process.Start();

        var data = await process.StandardOutput.ReadToEndAsync();

        try
        {
            if (!data.StartsWith("error:"))
            {
                result.Data = JsonSerializer.Deserialize<List<InquiryResultDto>>(data);
                // Output of "null" deserializes to null, so the result returns with no data and
                // Error unset.
                if (result.Data == null)
                    return result;

                foreach (var item in result.Data)
                {
                    // Each error and warning item gets its message copied into msg, and a missing
                    // list becomes empty, so callers can iterate both without null checks.
                    if (item.Result.error != null)
                        foreach (var errorItem in item.Result.error)
                        {
                            errorItem.msg = errorItem.message;
                        }
                    else
                        item.Result.error = [];

                    if (item.Result.warning != null)
                        foreach (var warningItem in item.Result.warning)
                        {
                            warningItem.msg = warningItem.message;
                        }
                    else
                        item.Result.warning = [];
                }
            }

            if (data.StartsWith("error:"))
            {
                result.Error = true;
                result.Message = data.Replace("error:", "");
                return result;
            }
        }
        catch (Exception ex)
        {
            result.Error = true;
            result.Message = "error:" + "خطا در خواندن اطلاعات سرویس" + ex.Message;
            return result;
        }


        return result;
    }

    public async Task<BaseCommandResponse<EconomicCodeInfoResultDto>> GetEconomicCodeInformationAsync(
        string economicCode, string memoryId, string privateKey)
    {
        var result = new BaseCommandResponse<EconomicCodeInfoResultDto>();
        var currentDirectory = Directory.GetCurrentDirectory();
        var pvkey = privateKey.StartsWith("MIIE") ? privateKey : privateKey.DecodeStringDotNet();
        // No input file here; the economic code goes directly in the fourth position.
        string[] commands =
            ["ECONOMICCODE", memoryId.DecodeStringDotNet(), pvkey, economicCode];
        var processStartInfo = new ProcessStartInfo
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            FileName = Path.Combine(currentDirectory, "Console", "RENNOTIA.Valtelix.Tax.exe")
        };
        foreach (var command in commands)
            processStartInfo.ArgumentList.Add(command);
        var process = new Process { StartInfo = processStartInfo };
        process.Start();
        var data = await process.StandardOutput.ReadToEndAsync();
        if (data.StartsWith("error:"))
        {
            result.Error = true;
            result.Message = data.Replace("error:", "");
            return result;
        }

        // There is no try/catch here, so output that is not valid JSON throws to the caller.
        var deserializedData = JsonSerializer.Deserialize<EconomicCodeInfoResultDto>(data);
        result.Data = deserializedData;
        return result;
    }

    public async Task<BaseCommandResponse<bool>> TestConnectionAsync(string memoryId, string privateKey)
    {
        var result = new BaseCommandResponse<bool>();
        var currentDirectory = Directory.GetCurrentDirectory();
        var pvkey = privateKey.StartsWith("MIIE") ? privateKey : privateKey.DecodeStringDotNet();
        // The two empty strings fill the file-path and API positions so the list keeps five
        // entries.
        string[] commands = ["TESTCONNECTION", memoryId.DecodeStringDotNet(), pvkey, "", ""];
        var processStartInfo = new ProcessStartInfo
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            FileName = Path.Combine(currentDirectory, "Console", "RENNOTIA.Valtelix.Tax.exe")
        };
        foreach (var command in commands)
            processStartInfo.ArgumentList.Add(command);
        var process = new Process { StartInfo = processStartInfo };
        process.Start();
        var data = await process.StandardOutput.ReadToEndAsync();
        if (data.StartsWith("error:"))
        {
            result.Error = true;
            result.Data = false;
            result.Message = data.Replace("error:", "");
            return result;
        }

        // Any output without the "error:" prefix, empty output included, counts as a working
        // connection.
        result.Data = true;
        result.Message = "ارتباط با سامانه مودیان برقرار است";

        return result;
    }
}
