/*
 * Reads a client state string of the form session:index:lockSerial into a PureToken and picks its
 * database name; ToToken returns its input unchanged.
 */
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.Common.Interfaces;

namespace RENNOTIA.Valtelix.Infrastructure.StateTokenProvider;

internal class PlainStateTokenProvider : IClientStateTokenProvider
{
    private readonly IConfiguration _configuration;
    public PlainStateTokenProvider(IConfiguration configuration)
    {
        _configuration = configuration;
    }
    public PureToken ExtractTokenState(string input)
    {
        var connections = _configuration.GetSection("ConnectionSections").Get<List<ConnectionSectionModel>>();
        var isCloud = _configuration.GetValue<bool>("Configuration:IsCloud");

        if (input.Contains(":").Not())
        {
            // Without a colon, the whole input becomes the session and index 0 is used.
            input += ":0";
        }
        var segments = input.Split(":");
        // For "ab c:2:12 34", the index is 2, the lock serial "1234" and the session "abc"; with
        // four or more segments, the index is 0 and session and serial are empty.
        var connectionIndex = segments.Length == 2 || segments.Length == 3 ? segments[1].ToInt() : 0;
        var lockSerial = segments.Length == 3 ? segments[2].Trim().TrimStart().TrimEnd().Replace(" ", "") : "";
        var session = segments.Length == 2 || segments.Length == 3 ? segments[0].Trim().TrimStart().TrimEnd().Replace(" ", "") : "";

        //BusinessLaws
        var databaseName = "";
        // In the cloud, the database is "G" plus the lock serial, or empty when no serial is
        // given; otherwise it is the Database of the indexed ConnectionSections entry, read anew
        // on every call.
        if (isCloud && lockSerial.IsNotEmpty())
        {
            databaseName = "G" + lockSerial;
        }
        else if(!isCloud)
        {
            databaseName = connections[connectionIndex].Database;
        }
        return new PureToken
        {
            LockSerial = lockSerial,
            ServerIndex = connectionIndex,
            Session = session,
            DataBaseName = databaseName
        };
    }

    public string ToToken(string input)
    {
        return input;
    }
}
