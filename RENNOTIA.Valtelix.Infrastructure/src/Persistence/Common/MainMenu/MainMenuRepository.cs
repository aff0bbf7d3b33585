/*
 * Stores and reads menu items in TblMenuItems together with their add-button rows in
 * TblMenuAddButtons, using Dapper over the connection context the base repository provides. Reads
 * join the two tables so each item comes back with a button attached. Writes handle the item row
 * first and then the button row when the DTO carries one, and deletes clear an item's button rows
 * before the item itself. Button rows tie to items through MenuID, which matches TblMenuItems.ID.
 */
using AutoMapper;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Common.MainMenu;
using RENNOTIA.Valtelix.Domain.Dtos.MainMenu;
using RENNOTIA.Valtelix.Infrastructure.Helper;
using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Common.MainMenu;
public class MainMenuRepository : GenericRepository, IMainMenuRepository
{
    private IMapper _mapper { get; set; }
    /// <summary>
    /// The base constructor takes the connection context exposed as _connectionContext, which every
    /// query here runs through.
    /// </summary>
    public MainMenuRepository(IConnectionContext connectionContext, IMapper mapper) : base(connectionContext)
    {
        _mapper = mapper;
    }

    /// <summary>
    /// The id is a menu item ID, not a button ID: every button row whose MenuID matches is removed,
    /// and the menu item itself stays.
    /// </summary>
    public async Task DeleteAddButtonAsync(int id)
    {
        var sqlQuery = @" DELETE FROM TblMenuAddButtons WHERE [MenuID]=@Id ";
        await _connectionContext.ExecuteAsync(sqlQuery, new { Id = id });
    }

    /// <summary>
    /// Both deletes run as one batch with the buttons first, so no button row is left pointing at
    /// the removed item; the result is true when the batch reports any affected row.
    /// </summary>
    public async Task<bool> DeleteByIdentityAsync(int identity)
    {
        var sqlQuery =
                  @" DELETE FROM TblMenuAddButtons WHERE [MenuID]=@Id  DELETE FROM TblMenuItems  WHERE ID = @Id  ";

        int affectedRows = await _connectionContext.ExecuteAsync(sqlQuery, new { Id = identity });

        return affectedRows > 0;
    }

    public async Task<IEnumerable<MenuItemsDto>> GetAsync(
        Expression<Func<MenuItemsDto, bool>> predicate,
        Dictionary<string, string>? aliasMap = null)
    {
        // The predicate becomes a SQL WHERE clause with its own parameters; aliasMap maps DTO
        // type name (and member paths under it) to table names, so x.ID reads TblMenuItems.ID.
        var (whereClause, parameters) = ExpressionToSqlConverter.Convert<MenuItemsDto>(predicate, aliasMap);
        // The right outer join keeps every menu item even when it has no button, and an item with
        // several buttons comes back once per button. Button columns get an _AddButt alias so
        // their names stay apart from the item columns they share names with.
        var query = @"SELECT TblMenuItems.ID
,TblMenuItems.ParentID
,TblMenuItems.Caption
,TblMenuItems.IconId
,TblMenuItems.Href
,TblMenuItems.IsActive
,TblMenuItems.IsMobile
,TblMenuItems.OpenInTabPage
,TblMenuItems.IsExpand
,TblMenuItems.IsMain
,TblMenuItems.IsHeader
,TblMenuItems.GhId
,TblMenuItems.GhIdByCode
,TblMenuItems.Height
,TblMenuItems.Width
,TblMenuItems.CloseAfterLoading
,TblMenuItems.DocumentTypeCode
,TblMenuItems.DocumentTypeParentCode
,TblMenuItems.SaleSystemCode
,TblMenuItems.SaleSystemParentCode
,TblMenuItems.MenuAppId
,TblMenuAddButtons.ID AS ID_AddButt
,TblMenuAddButtons.MenuID
,TblMenuAddButtons.Caption AS Caption_AddButt
,TblMenuAddButtons.IconId AS IconId_AddButt
,TblMenuAddButtons.Href AS Href_AddButt
,TblMenuAddButtons.IsActive AS IsActive_AddButt
,TblMenuAddButtons.OpenInTabPage AS OpenInTabPage_AddButt
,TblMenuAddButtons.GhId AS GhId_AddButt
,TblMenuAddButtons.GhIdByCode AS GhIdByCode_AddButt
,TblMenuAddButtons.Height AS Height_AddButt
,TblMenuAddButtons.Width AS Width_AddButt
    FROM dbo.TblMenuAddButtons
    RIGHT OUTER JOIN dbo.TblMenuItems ON TblMenuAddButtons.MenuID = TblMenuItems.ID 
" + whereClause;

        // Dapper splits each row at the MenuID column: columns before it fill MenuItemsDto, the
        // rest fill MenuAddButtonDto. For an item without a button MenuID is null, so Dapper
        // passes null for the button and AddButton stays null.
        return await _connectionContext.QueryAsync<MenuItemsDto, MenuAddButtonDto, MenuItemsDto>(query,
             (menuItem, addButton) =>
             {
                 menuItem.AddButton = addButton;
                 return menuItem;
             }, splitOn: "MenuID", parameters);
    }

    /// <summary>
    /// Item and button are written by two separate statements, the button only after the item
    /// insert has returned.
    /// </summary>
    public async Task<int> InsertAsync(MenuItemsDto entity)
    {

        // ID is inserted explicitly (the table makes no identity), and that ID is returned.
        var sqlQuery =
       @"INSERT INTO [dbo].[TblMenuItems]
                                        ([ID]
                                        ,[ParentID]
                                        ,[Caption]
                                        ,[IconId]
                                        ,[Href]
                                        ,[IsActive]
                                        ,[IsMobile]
                                        ,[OpenInTabPage]
                                        ,[IsExpand]
                                        ,[IsMain]
                                        ,[IsHeader]
                                        ,[GhId]
                                        ,[GhIdByCode]
                                        ,[Height]
                                        ,[Width]
                                        ,[CloseAfterLoading]
                                        ,[DocumentTypeCode]
                                        ,[DocumentTypeParentCode]
                                        ,[SaleSystemCode]
                                        ,[SaleSystemParentCode]
                                        ,[MenuAppId])
                                  VALUES
                                        (@ID
                                        ,@ParentID
                                        ,@Caption
                                        ,@IconId
                                        ,@Href
                                        ,@IsActive
                                        ,@IsMobile
                                        ,@OpenInTabPage
                                        ,@IsExpand
                                        ,@IsMain
                                        ,@IsHeader
                                        ,@GhId
                                        ,@GhIdByCode
                                        ,@Height
                                        ,@Width
                                        ,@CloseAfterLoading
                                        ,@DocumentTypeCode
                                        ,@DocumentTypeParentCode
                                        ,@SaleSystemCode
                                        ,@SaleSystemParentCode
                                        ,@MenuAppId)  
                                         SELECT @ID  ";
        // The value returned is the ID sent in, read back by the trailing SELECT, so the caller
        // must set entity.ID before calling.
        var result = await _connectionContext.ExecuteScalarAsync<int>(sqlQuery, new DynamicParameters(entity));

        // The button is written only when the DTO carries one, using the MenuID already held in
        // the button DTO; this method does not copy the item's ID into it, so the caller sets it
        // to match.
        if (entity.AddButton != null)
        {
            sqlQuery =
                       @" INSERT INTO [dbo].[TblMenuAddButtons]
                             ([MenuID]
                             ,[Caption]
                             ,[IconId]
                             ,[Href]
                             ,[IsActive]
                             ,[OpenInTabPage]
                             ,[GhId]
                             ,[GhIdByCode]
                             ,[Height]
                             ,[Width])
                            VALUES
                             (@MenuID
                             ,@Caption
                             ,@IconId
                             ,@Href
                             ,@IsActive
                             ,@OpenInTabPage
                             ,@GhId
                             ,@GhIdByCode
                             ,@Height
                             ,@Width)                               
                             ";
            await _connectionContext.ExecuteAsync(sqlQuery, new DynamicParameters(entity.AddButton));
        }
        return result;
    }


    public async Task<bool> UpdateAsync(MenuItemsDto entity)
    {
        // The row is matched by its ID, the table's key; MenuAppId is not changed.
        var sqlQuery =
            @"UPDATE [dbo].[TblMenuItems]
                                        set [ID]=@ID
                                        ,[ParentID]=@ParentID
                                        ,[Caption]=@Caption
                                        ,[IconId]=@IconId
                                        ,[Href]=@Href
                                        ,[IsActive]=@IsActive
                                        ,[IsMobile]=@IsMobile
                                        ,[OpenInTabPage]=@OpenInTabPage
                                        ,[IsExpand]=@IsExpand
                                        ,[IsMain]=@IsMain
                                        ,[IsHeader]=@IsHeader
                                        ,[GhId]=@GhId
                                        ,[GhIdByCode]=@GhIdByCode
                                        ,[Height]=@Height
                                        ,[Width]=@Width
                                        ,[CloseAfterLoading]=@CloseAfterLoading
                                        ,[DocumentTypeCode]=@DocumentTypeCode
                                        ,[DocumentTypeParentCode]=@DocumentTypeParentCode
                                        ,[SaleSystemCode]=@SaleSystemCode
                                        ,[SaleSystemParentCode]=@SaleSystemParentCode
                                         where [ID]=@ID  ";
        // The item row is updated before any button row.
        var affectedRows = await _connectionContext.ExecuteAsync(sqlQuery, new DynamicParameters(entity));

        if (entity.AddButton != null)
        {
            // The button row is matched by its own ID, not by MenuID, and its MenuID is left as it
            // is; if no row has that ID nothing is written, since no insert follows.
            sqlQuery =
                      @"          UPDATE [TblMenuAddButtons] SET  
         [Caption]=@Caption
         ,[IconId]=@IconId
         ,[Href]=@Href
         ,[IsActive]=@IsActive
         ,[OpenInTabPage]=@OpenInTabPage
         ,[GhId]=@GhId
         ,[GhIdByCode]=@GhIdByCode
         ,[Height]=@Height
         ,[Width]=@Width WHERE [ID]=@ID                    ";

            await _connectionContext.ExecuteAsync(sqlQuery, new DynamicParameters(entity.AddButton));
        }

        // The result reflects only the menu item row; the row count of the button update is not
        // checked.
        return affectedRows > 0;
    }
}
