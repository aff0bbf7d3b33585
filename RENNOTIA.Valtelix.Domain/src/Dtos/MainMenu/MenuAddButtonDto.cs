namespace RENNOTIA.Valtelix.Domain.Dtos.MainMenu;

/// <summary>
/// A row of TblMenuAddButtons. The columns are read under an _AddButt suffix (beside the menu
/// item's own columns of the same names); the unsuffixed names give the same values to the
/// insert and update parameters of the table.
/// </summary>
public class MenuAddButtonDto
{
    public int ID_AddButt { get; set; }
    public int MenuID { get; set; }
    public string Caption_AddButt { get; set; }
    public int? IconId_AddButt { get; set; }
    public string Href_AddButt { get; set; }
    public bool IsActive_AddButt { get; set; }
    public bool? OpenInTabPage_AddButt { get; set; }
    public string GhId_AddButt { get; set; }
    public string GhIdByCode_AddButt { get; set; }
    public long Height_AddButt { get; set; }
    public long Width_AddButt { get; set; }

    public int ID => ID_AddButt;
    public string Caption => Caption_AddButt;
    public int? IconId => IconId_AddButt;
    public string Href => Href_AddButt;
    public bool IsActive => IsActive_AddButt;
    public bool? OpenInTabPage => OpenInTabPage_AddButt;
    public string GhId => GhId_AddButt;
    public string GhIdByCode => GhIdByCode_AddButt;
    public long Height => Height_AddButt;
    public long Width => Width_AddButt;
}
