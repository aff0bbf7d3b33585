using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Store.StoreAggregate;

/// <summary>
/// A warehouse, stored in Anbar (Summary in Tozih, StoreType in AnbarType, DetailAccountCode in
/// codetafsil, BranchCode in CodeShobeh). Users lists the users linked to it in An_linkUserAnbar.
/// </summary>
[Table("Anbar")]
public class Store
{
    public long Code { get; set; }
    public string Name { get; set; } = null!;
    public string? Summary { get; set; }
    public short StoreType { get; set; }
    public bool IsAllProductCredit { get; set; }
    public bool IsAllUserCredit { get; set; }
    public long? DetailAccountCode { get; set; }
    public long? BranchCode { get; set; }
    public bool IsActive { get; set; }
    public List<StoreUser>? Users { get; set; }

    public Store()
    {
    }

    /// <summary>
    /// A null code is stored as 0, so the insert assigns the next free code.
    /// </summary>
    public Store(string name, string? summary, short storeType, bool isAllProductCredit,
        bool isAllUserCredit, long? detailAccountCode, long? branchCode, bool isActive, long? code = null)
    {
        Name = name;
        Summary = summary;
        StoreType = storeType;
        IsAllProductCredit = isAllProductCredit;
        IsAllUserCredit = isAllUserCredit;
        DetailAccountCode = detailAccountCode;
        BranchCode = branchCode;
        IsActive = isActive;
        Code = code ?? 0;
    }

    /// <summary>
    /// Links a user to the warehouse; the link rows are written with the warehouse.
    /// </summary>
    public void AddUser(int userCode)
    {
        Users ??= [];
        Users.Add(new StoreUser(userCode, Code));
    }
}
