namespace RENNOTIA.Valtelix.UI.Models
{
    /// <summary>
    /// What a grid sends for one page of a list: its filter criteria, its sort and the page number.
    /// The services rewrite Filter and Sort (AppTools.GetCriteriaFromGrid, GetGridSort) before
    /// passing them on to the query.
    /// </summary>
    public class FilterParamModel
    {
        public string Filter { get; set; }
        public string Sort { get; set; }
        /// <summary>
        /// -1 like FilterModel: no page asked for.
        /// </summary>
        public int PageNo { get; set; } = -1;
    }

    /// <summary>
    /// A grid's filter for a combo box: the text typed in it and the code already chosen, which is
    /// kept in the list (GetGridSort puts it first).
    /// </summary>
    public class FilterComboParamModel : FilterParamModel
    {
        public string Search { get; set; }
        public string SelectedCode { get; set; }
    }
}
