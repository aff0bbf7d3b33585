namespace RENNOTIA.Valtelix.Application.Enums.Production;

/// <summary>
/// Production is zero; Wastes covers both waste and returned goods.
/// </summary>
public enum ProductionDocumentType
{
    /// <summary>
    /// محصولات
    /// </summary>
    Production = 0,
    
    /// <summary>
    /// مواد اولیه
    /// </summary>
    Supplies = 1,
    
    /// <summary>
    /// ضایعات و مرجوعی
    /// </summary>
    Wastes = 2

}
