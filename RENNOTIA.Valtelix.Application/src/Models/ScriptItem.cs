/*
 * A script entry with inline content or a source, loading flags, a priority and an enabled switch.
 */
using System;

namespace RENNOTIA.Valtelix.Application.Models;

public class ScriptItem
{
    /// <summary>
    /// Each instance gets a new GUID string as its default Key.
    /// </summary>
    public string Key { get; set; } = Guid.NewGuid().ToString();
    public string Content { get; set; }
    public string Src { get; set; }
    /// <summary>
    /// True only when Src holds non-whitespace text.
    /// </summary>
    public bool IsExternal => !string.IsNullOrWhiteSpace(Src);
    public bool IsModule { get; set; }
    public bool IsAsync { get; set; }
    public bool IsDefer { get; set; }
    public int Priority { get; set; }
    public bool Enabled { get; set; } = true;
}
