namespace RENNOTIA.Valtelix.Application.Models
{
    /// <summary>
    /// digitalmenu takes the value 2, following melroria's explicit 1.
    /// </summary>
    public enum SenderModule
    {
        melroria=1,
        digitalmenu
    }
}
