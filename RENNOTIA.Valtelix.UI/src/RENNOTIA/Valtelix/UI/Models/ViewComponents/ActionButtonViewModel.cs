/*
 * Describes one button: label, CSS class, click handler text, a disabled flag, and a width string
 * that defaults to "100%".
 */
namespace RENNOTIA.Valtelix.UI.Models.ViewComponents
{
    public class ActionButtonViewModel
    {
        public string Label { get; set; }
        public string CssClass { get; set; }
        public string OnClick { get; set; }
        public bool IsDisabled { get; set; } = false;
        public string Width { get; set; } = "100%";
    }
}
