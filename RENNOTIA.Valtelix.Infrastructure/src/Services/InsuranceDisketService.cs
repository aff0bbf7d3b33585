/*
 * Hands insurance disk data to the console program SG.Valtelix.DbfReader.exe, found in the Console
 * folder under the current directory, and reads its results back. CreateDbf writes the two data
 * sets as JSON files into a fresh folder and runs the program in mode "0". ReadDbf runs it in mode
 * "1" on a given path and parses the JSON it prints. Both block until the program's standard
 * output is closed.
 */
using System.Diagnostics;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceDisk;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Services;


internal sealed class InsuranceDisketService : IInsuranceDisketService
{
    public BaseCommandResponse<string> CreateDbf(InsuranceDiskDto dskData)
    {
        var currentDirectory = Directory.GetCurrentDirectory();
        // A new GUID names the working folder, so separate calls don't share files. The GUID is
        // also passed to the program and returned so the caller can find the output.
        var guid = Guid.NewGuid();
        var folderPath = Path.Combine(currentDirectory, "Console", guid.ToString());
        Directory.CreateDirectory(folderPath);

        File.WriteAllText(Path.Combine(folderPath, "DSKKAR.txt"), System.Text.Json.JsonSerializer.Serialize(dskData.DSKKAR));
        File.WriteAllText(Path.Combine(folderPath, "DSKWOR.txt"), System.Text.Json.JsonSerializer.Serialize(dskData.DSKWOR.Result));

        string[] args = new string[] { "0", guid.ToString() };
        // Start the child process.
        Process p = new Process();
        // Redirect the output stream of the child process.
        p.StartInfo.UseShellExecute = false;
        p.StartInfo.RedirectStandardOutput = true;
        p.StartInfo.FileName = Path.Combine(currentDirectory, "Console", "SG.Valtelix.DbfReader.exe");
        // Each argument is wrapped in double quotes and joined with a space, giving "0" "<guid>".
        p.StartInfo.Arguments = "\"" + String.Join("\" \"", args) + "\"";
        p.Start();
        // Do not wait for the child process to exit before
        // reading to the end of its redirected stream.
        string output = p.StandardOutput.ReadToEnd();

        var result = new BaseCommandResponse<string>();
        // Output longer than one character after trimming is taken as an error message; empty or
        // single-character output counts as success.
        if (output.Trim().Length > 1)
        {
            result.Error = true;
            result.Message = output;
            return result;
        }

        result.Data = guid.ToString();
        return result;
    }

    public BaseCommandResponse<InsuranceDiskDto> ReadDbf(string path)
    {
        var currentDirectory = Directory.GetCurrentDirectory();

        string[] args = new string[] { "1", path };
        // Start the child process.
        Process p = new Process();
        // Redirect the output stream of the child process.
        p.StartInfo.UseShellExecute = false;
        p.StartInfo.RedirectStandardOutput = true;
        p.StartInfo.FileName = Path.Combine(currentDirectory, "Console", "SG.Valtelix.DbfReader.exe");
        foreach (var arg in args)
        {
            // ArgumentList passes each value as its own argument, and a null becomes an empty
            // string.
            p.StartInfo.ArgumentList.Add(arg ?? "");
        }
        p.Start();
        var output = p.StandardOutput.ReadToEnd();
        // The program's output must be JSON with Dskwor and Dskkar properties, and each one is
        // then mapped to its DTO type.
        var jsonModel = System.Text.Json.JsonSerializer.Deserialize<FileInsuranceModel>(output);

        return new BaseCommandResponse<InsuranceDiskDto>
        {
            Data = new InsuranceDiskDto
            {
                DSKKAR = jsonModel.Dskkar.MappingModel<DSKKARDto>(),
                DSKWOR = new ResultSet<DSKWORDto>
                {
                    Result = jsonModel.Dskwor.MappingModel<List<DSKWORDto>>()
                }
            }
        };
    }

    private sealed class FileInsuranceModel
    {
        public List<DSKWORDto> Dskwor { get; set; }
        public DSKKARDto Dskkar { get; set; }
    }
}
