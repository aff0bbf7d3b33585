/*
 * Read model of a store. It holds codes with their display names for type, detail account and
 * branch, an optional summary, credit and active flags, and users as CodeNameModel pairs. The
 * account and branch may be absent, so both their codes and names are nullable.
 */
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Models;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;

public class StoreDto
{
    public long Code { get; set; }
    public string Name { get; set; }
    public StoreType StoreType { get; set; }
    public string StoreTypeName { get; set; }
    public long? DetailAccountCode { get; set; }
    public string? DetailAccountName { get; set; }
    public long? BranchCode { get; set; }
    public string? BranchName { get; set; }
    public string? Summary { get; set; }
    public bool IsAllProductCredit { get; set; }
    public bool IsAllUserCredit { get; set; }
    public bool IsActive { get; set; }

    public IEnumerable<CodeNameModel> Users { get; set; }
}
