using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Production.FormulaAggregate
{
    /// <summary>
    /// One supply or waste line of a formula, stored in Tl_RizFormula; IsWaste tells the two lists
    /// apart, and Index is the line's row number in its list. Price is kept as the text it was
    /// entered in.
    /// </summary>
    [Table("Tl_RizFormula")]
    public class FormulaDetail
    {
        /// <summary>
        /// A new line of the formula given by formulaSerial, at row index of the supply list, or of
        /// the waste list when isWaste is set; only waste lines carry an absorption percent.
        /// </summary>
        public FormulaDetail(long formulaSerial, long productCode, long? productPropertyCode, decimal qty, long unitCode,
            string summary, string price, long storeCode, int index, bool isWaste, int? absorptionPercent = null)
        {
            FormulaSerial = formulaSerial;
            ProductCode = productCode;
            ProductPropertyCode = productPropertyCode;
            Qty = qty;
            UnitCode = unitCode;
            Summary = summary;
            Price = price;
            StoreCode = storeCode;
            Index = index;
            IsWaste = isWaste;
            AbsorptionPercent = absorptionPercent;
        }

        /// <summary>
        /// An existing line, given by code, whose product, quantity, price, store and summary are
        /// rewritten; its row, list and formula stay as stored.
        /// </summary>
        public FormulaDetail(long productCode, long? productPropertyCode, decimal qty, long unitCode, string summary,
            string price, long storeCode, long formulaSerial, long code)
        {
            ProductCode = productCode;
            ProductPropertyCode = productPropertyCode;
            Qty = qty;
            UnitCode = unitCode;
            Summary = summary;
            Price = price;
            StoreCode = storeCode;
            FormulaSerial = formulaSerial;
            Code = code;
        }

        public long Code { get; set; }
        public long FormulaSerial { get; set; }
        public int Index { get; set; }
        public long StoreCode { get; set; }
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public long UnitCode { get; set; }
        public decimal Qty { get; set; }
        public string Price { get; set; }
        public string Summary { get; set; }
        public bool IsWaste { get; set; }
        public int? AbsorptionPercent { get; set; }
    }
}
