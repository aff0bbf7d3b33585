// Stand-in, not the program's own code: the loyalty club (Zennenex) that 001's ZennenexClubService calls at
// Configuration:ApiAddress + /api/RNS/CCB/Zennenex/. The real club can't be reached here; this one keeps what the
// program sends it, in memory, and answers from that.
// - ZennenexLoginByCredential: the CustomerId, UserName and Password sent must be those of the club account in
//   this program's own settings (section ZennenexClub; with none set, every login is refused). It answers a new
//   token; the other calls carry it in their body, as ZennenexToken = "Bearer <token>". A missing or unknown
//   token is refused.
// - ZennenexUpdateProductCategories: keeps the menu categories sent, by Id.
// - ZennenexUpdateInvoices: keeps the invoices sent, by Id (one sent again replaces the one held; one sent with
//   IsDeleted set is dropped), and the members (accounts), users and categories sent with them.
// - ZennenexGetDiscountV2: the member is the one the club holds under the phone sent (an account with that phone,
//   or invoices sent with it as the member's phone); an unknown phone is refused. The rule:
//     TotalDiscount  = the member's credit: 10 percent of the TotalPrice of each of his invoices held, in whole units;
//     UsedDiscount   = the credit that ZennenexSetDiscountUsed has taken off for that phone;
//     RemainDiscount = TotalDiscount - UsedDiscount, but no more than the order's total (the request's TotalPrice,
//                      else the order's TotalPrice, else the sum of its lines' price x quantity).
//   The discount code is not read: the credit goes by phone.
// - ZennenexSetDiscountUsed: takes UsedCredit off the member's credit; nothing (0 or less) or more than is left
//   is refused.
// A reply is the club's result (IsSuccessfull, ErrorMessage, Results). A refusal has an error status and the body
// {"Message":{"errorMessage":...}} that the client reads; the login's refusal is a result with IsSuccessfull false,
// since the client reads the login's body as a result whatever the status.

namespace Stubs.WebServices;

public static class ClubService
{
    private const string Route = "/api/RNS/CCB/Zennenex/";
    private const int CreditPercent = 10;

    public static void Map(WebApplication app)
    {
        var club = new ClubStore();

        app.MapPost(Route + "ZennenexLoginByCredential", (LoginBody body) =>
        {
            var account = app.Configuration.GetSection("ZennenexClub");
            var known = !string.IsNullOrEmpty(account["UserName"])
                && body.CustomerId == account["CustomerId"] && body.UserName == account["UserName"] && body.Password == account["Password"];
            if (!known)
                return Results.Json(new ClubResult<LoginResult>(false, "نام کاربری یا رمز عبور باشگاه مشتریان نادرست است", null), statusCode: 401);
            return Results.Ok(Success(new LoginResult(club.NewToken())));
        });

        app.MapPost(Route + "ZennenexUpdateProductCategories", (CategoriesBody body) =>
        {
            if (!club.HasToken(body.ZennenexToken)) return Unauthorized();
            club.KeepCategories(body.ProductCategories ?? []);
            return Results.Ok(Success<object>());
        });

        app.MapPost(Route + "ZennenexUpdateInvoices", (InvoicesBody body) =>
        {
            if (!club.HasToken(body.ZennenexToken)) return Unauthorized();
            club.KeepInvoices(body);
            return Results.Ok(Success<object>());
        });

        app.MapPost(Route + "ZennenexGetDiscountV2", (DiscountBody body) =>
        {
            if (!club.HasToken(body.ZennenexToken)) return Unauthorized();
            var credit = club.CreditOf(body.Phone);
            if (credit == null) return Refused(404, "عضوی با این شماره در باشگاه مشتریان نیست");
            long orderTotal = body.TotalPrice > 0 ? body.TotalPrice
                : body.Order?.TotalPrice > 0 ? body.Order.TotalPrice
                : body.Order?.OrderDetails?.Sum(x => x.WarePrice * x.WareQuantity) ?? 0;
            var (total, used) = credit.Value;
            var remain = Math.Min(total - used, orderTotal);
            return Results.Ok(Success(new DiscountResult(body.Phone!, (int)total, (int)used, (int)remain)));
        });

        app.MapPost(Route + "ZennenexSetDiscountUsed", (DiscountUsedBody body) =>
        {
            if (!club.HasToken(body.ZennenexToken)) return Unauthorized();
            var credit = club.CreditOf(body.Phone);
            if (credit == null) return Refused(404, "عضوی با این شماره در باشگاه مشتریان نیست");
            var (total, used) = credit.Value;
            if (body.UsedCredit <= 0 || body.UsedCredit > total - used)
                return Refused(400, $"اعتبار مانده {total - used} است و {body.UsedCredit} از آن برداشته نمی شود");
            club.TakeCredit(body.Phone!, body.InvoiceId, body.UsedCredit);
            return Results.Ok(Success<object>());
        });
    }

    private static ClubResult<T> Success<T>(params T[] results) => new(true, null, [.. results]);

    private static IResult Unauthorized() => Refused(401, "توکن باشگاه مشتریان معتبر نیست");

    private static IResult Refused(int status, string message) =>
        Results.Json(new { Message = new { errorMessage = message } }, statusCode: status);

    /// <summary>What the club holds, for one run of the stand-in.</summary>
    private sealed class ClubStore
    {
        private readonly object _lock = new();
        private readonly HashSet<string> _tokens = [];
        private readonly Dictionary<int, CategoryBody> _categories = [];
        private readonly Dictionary<long, InvoiceBody> _invoices = [];
        private readonly Dictionary<int, AccountBody> _accounts = [];
        private readonly Dictionary<int, UserBody> _users = [];
        private readonly List<(string Phone, int InvoiceId, long Credit)> _usedCredits = [];

        public string NewToken()
        {
            var token = Guid.NewGuid().ToString("N");
            lock (_lock) _tokens.Add(token);
            return token;
        }

        public bool HasToken(string? bearer)
        {
            const string scheme = "Bearer ";
            if (bearer == null || !bearer.StartsWith(scheme)) return false;
            lock (_lock) return _tokens.Contains(bearer[scheme.Length..]);
        }

        public void KeepCategories(IEnumerable<CategoryBody> categories)
        {
            lock (_lock)
                foreach (var category in categories) _categories[category.Id] = category;
        }

        public void KeepInvoices(InvoicesBody body)
        {
            lock (_lock)
            {
                foreach (var category in body.ProductCategorySyncDtos ?? []) _categories[category.Id] = category;
                foreach (var user in body.UserSyncDtos ?? []) _users[user.Id] = user;
                foreach (var account in body.AccountSyncDtos ?? []) _accounts[account.Id] = account;
                foreach (var invoice in body.InvoiceSyncDtos ?? [])
                {
                    if (invoice.IsDeleted == true) _invoices.Remove(invoice.Id);
                    else _invoices[invoice.Id] = invoice;
                }
            }
        }

        /// <summary>The member's credit and what was used of it; null when the club holds no member with that phone.</summary>
        public (long Total, long Used)? CreditOf(string? phone)
        {
            if (string.IsNullOrWhiteSpace(phone)) return null;
            lock (_lock)
            {
                var accounts = _accounts.Values.Where(x => x.Phone == phone).Select(x => x.Id).ToHashSet();
                var invoices = _invoices.Values.Where(x => x.MemberPhone == phone || (x.AccountId.HasValue && accounts.Contains(x.AccountId.Value))).ToList();
                if (accounts.Count == 0 && invoices.Count == 0) return null;
                var total = invoices.Sum(x => (x.TotalPrice ?? 0) * CreditPercent / 100);
                var used = _usedCredits.Where(x => x.Phone == phone).Sum(x => x.Credit);
                return (total, used);
            }
        }

        public void TakeCredit(string phone, int invoiceId, long credit)
        {
            lock (_lock) _usedCredits.Add((phone, invoiceId, credit));
        }
    }

    // The bodies as the program's DTOs (002 DTOs/ZennenexClub) send them, with the fields the club reads.
    private sealed record LoginBody(string? CustomerId, string? UserName, string? Password);
    private sealed record LoginResult(string Token);
    private sealed record ClubResult<T>(bool IsSuccessfull, string? ErrorMessage, List<T>? Results);

    private sealed record CategoriesBody(List<CategoryBody>? ProductCategories, string? ZennenexToken);
    private sealed record CategoryBody(int Id, string? Name, List<ProductBody>? ProductDtos);
    private sealed record ProductBody(int Id, string? Name);

    private sealed record InvoicesBody(List<InvoiceBody>? InvoiceSyncDtos, List<UserBody>? UserSyncDtos, List<AccountBody>? AccountSyncDtos,
        List<CategoryBody>? ProductCategorySyncDtos, string? ZennenexToken);
    private sealed record InvoiceBody(long Id, int? AccountId, long? TotalPrice, bool? IsDeleted, string? MemberName, string? MemberPhone,
        List<InvoiceLineBody>? InvoiceDetailDtos);
    private sealed record InvoiceLineBody(long InvoiceId, int? ProductId, int? Price, double? Quantity);
    private sealed record UserBody(int Id, string? Name);
    private sealed record AccountBody(int Id, string? Name, string? Address, string? Phone);

    private sealed record DiscountBody(int TotalPrice, string? DiscountCode, string? Phone, OrderBody? Order, string? ZennenexToken);
    private sealed record OrderBody(long TotalPrice, List<OrderLineBody>? OrderDetails);
    private sealed record OrderLineBody(string? WareCategoryId, string? WareName, long WarePrice, int WareQuantity);
    private sealed record DiscountResult(string Phone, int TotalDiscount, int UsedDiscount, int RemainDiscount);

    private sealed record DiscountUsedBody(int InvoiceId, string? Phone, int UsedCredit, string? ZennenexToken);
}
