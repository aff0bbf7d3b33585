/*
 * Collects script items in memory and ignores null items, blank keys and keys already added, so
 * the first item with a given key wins. GetScripts returns a read-only snapshot of the enabled
 * items sorted by Priority, with ties kept in insertion order.
 */
using RENNOTIA.Valtelix.Application.Contracts.Scripting;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Scripting;

public class ScriptCollector : IScriptCollector
{
    private readonly List<ScriptItem> _scripts = new();

    public void AddScript(ScriptItem script)
    {
        if (string.IsNullOrWhiteSpace(script?.Key))
            return;

        // جلوگیری از ثبت تکراری
        if (_scripts.Any(s => s.Key == script.Key))
            return;

        _scripts.Add(script);
    }

    public IReadOnlyList<ScriptItem> GetScripts()
    {
        return _scripts
            .Where(s => s.Enabled)
            .OrderBy(s => s.Priority)
            .ToList()
            .AsReadOnly();
    }
}
