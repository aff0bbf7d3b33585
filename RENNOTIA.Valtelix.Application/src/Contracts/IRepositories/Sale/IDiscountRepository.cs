/*
 * Declares discount queries tied to products. It can find linked properties against a new set of
 * property codes, list discounted products for a date and price list type, and delete discounts by
 * product.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Sale.DiscountList;
using RENNOTIA.Valtelix.Domain.Entities.Sale;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale
{
    public interface IDiscountRepository
    {
        /// <summary>
        /// Takes a long productCode and a sequence of long property codes, and returns strings.
        /// </summary>
        Task<IEnumerable<string>> GetLinkedDeletedProductProperties(
           long productCode,
           IEnumerable<long> newPropertiesCode);

        /// <summary>
        /// priceListTypeCode is a short, and both arguments are required.
        /// </summary>
        Task<IEnumerable<DiscountedProductDto>> GetProductsAsync(
            DateTime date,
            short priceListTypeCode);

        Task DeleteByProductAsync(long productCode);
    }
}
