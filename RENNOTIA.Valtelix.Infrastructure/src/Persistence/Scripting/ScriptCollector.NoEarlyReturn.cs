/*
 * Collects script items, keeping the first item for each Key and ignoring null items or blank
 * keys. It hands out only the enabled items, ordered by Priority.
 */
using RENNOTIA.Valtelix.Application.Contracts.Scripting;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Scripting;

public class ScriptCollector : IScriptCollector
{
    private readonly List<ScriptItem> _scripts = new();

    public void AddScript(ScriptItem script)
    {
        if (script == null || string.IsNullOrWhiteSpace(script.Key))
            return;

        if (!_scripts.Any(s => s.Key == script.Key))
        {
            _scripts.Add(script);
        }
    }

    public IReadOnlyList<ScriptItem> GetScripts()
    {
        // Builds a new list on each call, so scripts added later do not change a list already
        // returned.
        return _scripts
            .Where(s => s.Enabled)
            .OrderBy(s => s.Priority)
            .ToList()
            .AsReadOnly();
    }
}
