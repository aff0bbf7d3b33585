/*
 * Collects ScriptItem entries one at a time and returns them as a read-only list.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Contracts.Scripting;

public interface IScriptCollector
{
    void AddScript(ScriptItem script);

    IReadOnlyList<ScriptItem> GetScripts();
}
