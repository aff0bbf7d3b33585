namespace RENNOTIA.Valtelix.Application.Models
{
    /// <summary>
    /// The values are a fixed mapping for query filter keys, so reordering them changes how stored
    /// filters are interpreted.
    /// </summary>
    public enum Operator
    {
        // کلید گرافانا
        // IS NULL - N/A
        IsNull = 0,

        // کلید گرافانا
        // IS NOT NULL - N/A
        IsNotNull = 1,

        // کلید گرافانا
        // =~ ; IS CONTAINS	
        Contain = 2,

        // کلید گرافانا
        // ^ =~ ; STARTS WITH
        StartsWith = 3,

        // کلید گرافانا
        // =~ $ ; ENDS WITH
        EndsWith = 4,

        // کلید گرافانا
        // =	is exactly
        Equal = 5,

        // کلید گرافانا
        // <>	is not 
        NotEqual = 6,

        // کلید گرافانا
        // < less than 
        LessThan = 7,

        // کلید گرافانا
        // <= less than or equal to
        LessThanOrEqualTo = 8,

        // کلید گرافانا
        // > greater than
        GreaterThan = 9,

        // کلید گرافانا
        // >= greater than or equal to
        GreaterThanOrEqualTo = 10
    }
}
