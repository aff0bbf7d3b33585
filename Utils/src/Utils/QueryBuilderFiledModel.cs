/*
 * Wraps a QueryBuilderModel and passes End through to it; the subquery type adds nothing.
 */
namespace Utils
{
    public class QueryBuilderFiledModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
        public string End()
        {
            return QueryBuilder.End();
        }

    }

    public class SubQueryBuilderModel : QueryBuilderModel
    {
    }
}
