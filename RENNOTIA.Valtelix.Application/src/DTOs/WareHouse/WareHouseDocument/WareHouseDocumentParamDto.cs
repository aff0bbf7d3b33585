/*
 * Two input types for warehouse documents. CreateWareHouseDocumentParamDto adds nothing to
 * FactorParamDto, so it carries exactly the base type's fields. WareHouseDocumentParamDto holds a
 * document header and its lines as WareHouseDocumentItemParamDto. The header covers type, optional
 * serial, number, date, time, reference, store and optional destination store, two correspondents,
 * and currency rate and type.
 */
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;

public class CreateWareHouseDocumentParamDto : FactorParamDto
{

}

// این DTOها بر اساس Entity های کامل نوشته شده اند و شامل مقادیر نهایی سند انبار هستند
public class WareHouseDocumentParamDto
{
    public bool IsQtyRegistration { get; set; }

    public int DocumentTypeCode { get; set; }
    public long? Serial { get; set; }
    public long Number { get; set; }
    public DateTime Date { get; set; }
    public string? Time { get; set; }
    public long? ReferenceCode { get; set; }

    public long StoreCode { get; set; }
    public long? ToStoreCode { get; set; }

    public long CorrespondentCode { get; set; }
    public string? CorrespondentTitle { get; set; }
    public string? CorrespondentTel { get; set; }

    public long? Correspondent2Code { get; set; }

    public decimal CurrencyRate { get; set; }
    public long CurrencyTypeCode { get; set; }

    public string? Summary { get; set; }
    public string? ProductDeliveryAddress { get; set; }

    /// <summary>
    /// Items has no initializer, so it stays null unless the caller sets it.
    /// </summary>
    public IEnumerable<WareHouseDocumentItemParamDto> Items { get; set; }
}
