/*
 * Looks up translated text for use inside SQL string literals.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductLabelPrintTemplate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed partial class ProductLabelPrintTemplateRepository : GenericRepository, IProductLabelPrintTemplateRepository
{

    /// <summary>
    /// Doubles each single quote so the text can sit between quotes in T-SQL; a key with no value
    /// gives null.
    /// </summary>
    private string Translate(string key)
    {
        return _translate.GetValue(key)?.Replace("'", "''");
    }
}
