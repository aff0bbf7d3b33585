using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting.SubsidiaryAccountAggregate
{
    /// <summary>
    /// A subsidiary account (معین), stored in table Tblmoain under a ledger account, with the
    /// detail-account groups that may be used under it. AccountNature is the AccountNature value as
    /// a number (-1 when not given); an account with an inactivation year is not active.
    /// </summary>
    [Table("Tblmoain")]
    public class SubsidiaryAccount
    {
        private readonly List<long> _detailAccountGroupCodes = new();

        public SubsidiaryAccount()
        {
        }

        /// <summary>
        /// For an update: the ledger account is not changed, so it is not given.
        /// </summary>
        public SubsidiaryAccount(long code, string? name, string? latinName, int accountNature, long? inactivateYear,
                                 bool isActive)
        {
            Code = code;
            Name = name;
            LatinName = latinName;
            AccountNature = accountNature;
            InactivateYear = inactivateYear;
            IsActive = isActive;
        }

        public SubsidiaryAccount(long code, string? name, string? latinName, int accountNature, long? inactivateYear,
                                 bool isActive, long ledgerCode)
            : this(code, name, latinName, accountNature, inactivateYear, isActive)
        {
            LedgerCode = ledgerCode;
        }

        public long Code { get; set; }
        public string? Name { get; set; }
        public string? LatinName { get; set; }
        public long LedgerCode { get; set; }
        public int AccountNature { get; set; }
        public long? InactivateYear { get; set; }
        public bool IsActive { get; set; }

        /// <summary>
        /// The detail-account groups linked to this account, in the order they were added.
        /// </summary>
        public IReadOnlyCollection<long> DetailAccountGroupCodes => _detailAccountGroupCodes.AsReadOnly();

        public void AddDetailAccountGroup(long detailAccountGroupCode)
        {
            _detailAccountGroupCodes.Add(detailAccountGroupCode);
        }
    }
}
