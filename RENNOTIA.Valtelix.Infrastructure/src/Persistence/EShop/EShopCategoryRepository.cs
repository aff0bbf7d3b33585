/*
 * Stores e-shop categories in Sh_PartGroup and links products to them through
 * Sh_PartGroupLinkKala, running SQL on the injected connection context. Create, update and delete
 * each act on one category row. AddProductAsync and RemoveProductAsync edit only the link table,
 * and a product code of -1 widens either action to a whole set of products. GetTreeAsync loads
 * every category as a flat list, rebuilds the parent/child tree in memory, then numbers each level
 * recursively. Both product-listing methods fetch all matching rows and pass the list to
 * CreatePagedResult, which sorts and pages in memory instead of in SQL.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.EShop;
using RENNOTIA.Valtelix.Domain.Entities.EShop;
using RENNOTIA.Valtelix.Domain.Entities.EShop.Category;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.EShop;


public class EShopCategoryRepository: GenericRepository, IEShopCategoryRepository
{
    /// <summary>
    /// This is the same instance that goes to the base constructor; keeping it here lets these
    /// methods call the context directly.
    /// </summary>
    private IConnectionContext _eShopConnectionContext;
    public EShopCategoryRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper) : base(connectionContext)
    {
        _eShopConnectionContext = connectionContext;
    }

    /// <summary>
    /// درج کالا در دسته بندی. اگر کد کالای ارسال شده برابر با -1 باشد یعنی همه جاهایی که در جای دیگر عضو نشده اند را عضو می کنیم، در غیر این صورت همان آیتم را عضو می کنیم.
    /// </summary>
    public async Task AddProductAsync(long categoryCode, long productCode)
    {
        // The NOT EXISTS test looks at links in every category, so a product already linked
        // anywhere is skipped without an error. For example, adding product 7 to category 3 while
        // 7 sits in category 5 inserts nothing. This method therefore never gives a product a
        // second category.
        string sql = """
                     INSERT INTO Sh_PartGroupLinkKala (CodePart, CodePartGroup)
                     SELECT k.Code, @CategoryCode
                     FROM Kala AS k
                     WHERE NOT EXISTS
                     (
                         SELECT 1
                         FROM Sh_PartGroupLinkKala AS link
                         WHERE link.CodePart = k.Code
                     )
                     AND (@ProductCode = -1 OR k.Code = @ProductCode);
                     """;

        await _eShopConnectionContext.ExecuteAsync(sql, new
        {
            CategoryCode = categoryCode, ProductCode = productCode
        });
    }

    public async Task<long> CreateAsync(CreateCategoryRequest request)
    {
        // Blank or whitespace-only names are rejected before any SQL runs.
        if (string.IsNullOrWhiteSpace(request.Name))
        {
            throw new ArgumentException("عنوان دسته‌بندی وارد نشده است.");
        }

        // OUTPUT INSERTED.Code returns the key the database generated, and that key becomes the
        // method's result.
        string sql = """
                     INSERT INTO Sh_PartGroup (Name, ParentCode, Picture)
                     OUTPUT INSERTED.Code
                     VALUES (@Name, @ParentCode, @Picture);
                     """;

        // A ParentCode of -1 is stored as NULL, so -1 from the caller means a top-level category.
        // GetTreeAsync turns NULL back into "-1" when reading.
        return await _eShopConnectionContext.ExecuteScalarAsync<long>(sql,new
        {
            Name=request.Name, ParentCode = request.ParentCode == -1 ? null : request.ParentCode, Picture = request.Picture
        });
    }

    public async Task DeleteAsync(long code)
    {
        // Only the category row is deleted here; this statement removes no link rows and no child
        // categories.
        string sql =  """
                      DELETE FROM Sh_PartGroup
                      WHERE Code = @Code;
                      """;

        await _eShopConnectionContext.ExecuteAsync(sql,new
        {
            Code = code
        });
    }

    public async Task<EShopPagedResult<PartGroupLinkKalaModel>> GetSelectedProductsAsync(long categoryCode,
        EShopGridRequest request)
    {
        // Lists the products linked to the category. The SQL ORDER BY sets the order that
        // CreatePagedResult keeps when no recognised sort is given.
        string query = """
                       SELECT
                           kp.Code AS CodePart,
                           kp.NameKala,
                           kp.KalaPrice,
                           kp.KalaNewPrice,
                           kp.Mojodi
                       FROM Fn_Sh_KalaPart(@CurrentYear) AS kp
                       INNER JOIN Sh_PartGroupLinkKala AS link
                           ON link.CodePart = kp.Code
                       WHERE link.CodePartGroup = @CategoryCode
                       ORDER BY kp.NameKala;
                       """;
        var products = (await _eShopConnectionContext.QueryAsync<PartGroupLinkKalaModel>(query, new
        {
            CategoryCode = categoryCode,
            CurrentYear = GetCurrentYear()
        })).ToList();

        return CreatePagedResult(products, request);

    }

    public async Task<List<CategoryTreeItem>> GetTreeAsync()
    {
        // ParentName is selected as a typed NULL so the column is present for mapping, but it is
        // never filled here.
        string query = """
                       SELECT
                           Code AS Id,
                           Name AS Text,
                           ParentCode AS ParentId,
                           CAST(NULL AS NVARCHAR(250)) AS ParentName
                       FROM Sh_PartGroup
                       ORDER BY Name;
                       """;

        List<CategoryTreeItem> rows= (await _eShopConnectionContext.QueryAsync<CategoryTreeItem>(query)).ToList();
        
        // Ids are made strings, and a missing parent becomes "-1", the root marker, so the tree
        // build below compares string keys only.
        foreach (var row in rows)
        {
            row.Id = row.Id?.ToString();
            row.ParentId = string.IsNullOrWhiteSpace(row.ParentId) ? "-1" :row.ParentId;
        }
        
        // ToDictionary throws on a duplicate Id, so this relies on each Code in Sh_PartGroup being
        // unique.
        var lookup = rows.ToDictionary(category => category.Id);
        List<CategoryTreeItem> roots = [];

        // Rows arrive ordered by Name, so the roots list and every Children list keep name order.
        foreach (CategoryTreeItem row in rows)
        {
            // A row whose parent is not among the loaded rows becomes a root instead of being
            // dropped. For example, ParentId "9" with no category 9 puts that row at the top
            // level.
            if (row.ParentId == "-1" || !lookup.TryGetValue(row.ParentId, out CategoryTreeItem parent))
            {
                roots.Add(row);
            }
            else
            {
                parent.Children ??= [];
                parent.Children.Add(row);
            }
        }

        // Roots get depth 1, their children depth 2, and so on down.
        SetDepth(roots, 1);

        return roots;
    }

    public async Task<EShopPagedResult<PartGroupLinkKalaModel>> GetUnselectedProductsAsync(EShopGridRequest request)
    {
        // Uses the same NOT EXISTS test as AddProductAsync, so it returns only products that have
        // no category at all.
        string query = """
                       SELECT
                           kp.Code AS CodePart,
                           kp.NameKala,
                           kp.KalaPrice,
                           kp.KalaNewPrice,
                           kp.Mojodi
                       FROM Fn_Sh_KalaPart(@CurrentYear) AS kp
                       WHERE NOT EXISTS
                       (
                           SELECT 1
                           FROM Sh_PartGroupLinkKala AS link
                           WHERE link.CodePart = kp.Code
                       )
                       ORDER BY kp.NameKala;
                       """;
        var products = (await _eShopConnectionContext.QueryAsync<PartGroupLinkKalaModel>(query, new
        {
            CurrentYear = GetCurrentYear()
        })).ToList();
        
        return CreatePagedResult(products, request);
    }

    public async Task RemoveProductAsync(long categoryCode, long productCode)
    {
        // With -1 as the product code, every link of the category is removed; the category row
        // itself stays.
        string sql = """
                     DELETE FROM Sh_PartGroupLinkKala
                     WHERE CodePartGroup = @CategoryCode
                       AND (@ProductCode = -1 OR CodePart = @ProductCode);
                     """;

        await _eShopConnectionContext.ExecuteAsync(sql, new
        {
            CategoryCode = categoryCode, ProductCode = productCode
        });
    }

    public async Task UpdateAsync(UpdateCategoryRequest request)
    {
        if (string.IsNullOrWhiteSpace(request.Name))
        {
            throw new ArgumentException("عنوان دسته‌بندی وارد نشده است.");
        }

        // ParentCode is not in the SET list, so a category keeps the parent it was created with.
        string sql = "UPDATE Sh_PartGroup\r\nSET Name = @Name,  Picture = @Picture\r\nWHERE Code = @Code;";

        await _eShopConnectionContext.ExecuteAsync(sql, new
        {
            Code = request.Code, Name = request.Name, Picture = request.Picture
        });
    }

    /// <summary>
    /// Walks the tree depth first and writes each node's level. A leaf's null Children becomes an
    /// empty list, so the tree GetTreeAsync returns has no null child lists.
    /// </summary>
    private static void SetDepth(List<CategoryTreeItem> categories, int depth)
    {
        foreach (CategoryTreeItem category in categories)
        {
            category.Depth = depth;

            SetDepth(category.Children ??= [], depth + 1);
        }
    }

    private int GetCurrentYear()
    {
        throw new NotImplementedException("عملیات دریافت سال مالی");
    }

    /// <summary>
    /// Sort takes the form "column" or "column desc", and the column is matched case-insensitively
    /// against the five model properties. An unknown column keeps the incoming order, and any
    /// second word other than desc means ascending.
    /// </summary>
    private EShopPagedResult<PartGroupLinkKalaModel> CreatePagedResult(
                        List<PartGroupLinkKalaModel> items,
        EShopGridRequest request)
    {
        IEnumerable<PartGroupLinkKalaModel> query = items;

        if (!string.IsNullOrWhiteSpace(request.Sort))
        {
            var sortParts = request.Sort.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string sortBy = sortParts[0];
            bool desc = sortParts.Length > 1 &&
                        sortParts[1].Equals("desc", StringComparison.OrdinalIgnoreCase);

            query = sortBy.ToLowerInvariant() switch
            {
                "codepart" => desc ? query.OrderByDescending(x => x.CodePart) : query.OrderBy(x => x.CodePart),
                "namekala" => desc ? query.OrderByDescending(x => x.NameKala) : query.OrderBy(x => x.NameKala),
                "kalaprice" => desc ? query.OrderByDescending(x => x.KalaPrice) : query.OrderBy(x => x.KalaPrice),
                "kalanewprice" => desc
                    ? query.OrderByDescending(x => x.KalaNewPrice)
                    : query.OrderBy(x => x.KalaNewPrice),
                "mojodi" => desc ? query.OrderByDescending(x => x.Mojodi) : query.OrderBy(x => x.Mojodi),
                _ => query
            };
        }

        // The count is taken over the whole sorted list before paging, so TotalCount is the full
        // number of matches, not the page size.
        int totalCount = query.Count();

        // PageNo is 1-based: page 2 with size 20 skips 20 rows and takes the next 20. A PageNo of
        // 0 or below gives a negative skip, which Skip treats as zero.
        List<PartGroupLinkKalaModel> pagedItems = query
            .Skip((request.PageNo - 1) * request.PageSize)
            .Take(request.PageSize)
            .ToList();

        return new EShopPagedResult<PartGroupLinkKalaModel>
        {
            Items = pagedItems,
            TotalCount = totalCount,
            PageNo = request.PageNo,
            PageSize = request.PageSize
        };
    }
}
