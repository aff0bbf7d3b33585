namespace RENNOTIA.Valtelix.Application.Models
{
    /// <summary>
    /// Names of key-value sections, read by name (nameof): SefarooService holds the invoice charge
    /// settings (service fee, shipping and tip products).
    /// </summary>
    public class KeyValueModel
    {
        public string SefarooService { get; set; }
    }
}
