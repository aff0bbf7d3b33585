/*
 * Razor page model for editing a list of invoice charge settings, either for one branch or as a
 * default template. A GET request always renders four default entries. A POST sends the bound
 * Setting list to the sale-company service's Save, then rebuilds Setting through LoadPage before
 * setting a notification in ViewData and returning the page. Setting and BranchId are the only
 * bound properties the handlers read.
 */
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using RENNOTIA.Valtelix.Application;
using RENNOTIA.Valtelix.Application.Contracts.IApplication.IBase;
using RENNOTIA.Valtelix.Application.Contracts.IApplication.IProductComponent;
using RENNOTIA.Valtelix.Application.Contracts.IApplication.ISaleBuilder;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IInfra;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Base;
using RENNOTIA.Valtelix.Application.DTOs.General;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.DTOs.ProductComponent.Equipment;
using RENNOTIA.Valtelix.Application.DTOs.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Factor;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleSetting;
using RENNOTIA.Valtelix.Application.General.KeyValue;
using RENNOTIA.Valtelix.Application.General.Services;
using RENNOTIA.Valtelix.Application.Infra;
using RENNOTIA.Valtelix.Domain;
using RENNOTIA.Valtelix.Domain.Entities.Base;
using RENNOTIA.Valtelix.Domain.Entities.ProductComponent.Equipment;
using RENNOTIA.Valtelix.Domain.Entities.Sale.Factor;
using RENNOTIA.Valtelix.Domain.Entities.Sale.Invoice;
using RENNOTIA.Valtelix.Domain.Entities.Sale.SaleSetting;
using RENNOTIA.Valtelix.Shared.Kernel.Public;
using RENNOTIA.Valtelix.UI.Areas.GProductComponent.Pages.PartialModel;
using RENNOTIA.Valtelix.UI.Attributes;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Shared.Common;
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Kernel.Public;
using System.ComponentModel.DataAnnotations;

namespace RENNOTIA.Valtelix.UI.Areas.GSaleCompany.Pages
{
    public partial class InvoiceChargeSettingModel : PageModel
    {
        /// <summary>
        /// Aggregate service entry point, used here only through
        /// GSaleCompanyServices.InvoiceChargeSetting for loading by branch and for saving.
        /// </summary>
        private readonly ApplicationService _services;
        private readonly ITranslate _translate;
        [BindProperty]
        public Guid? BranchId { get; set; }
        /// <summary>
        /// Filled from the posted form on POST. On GET it is replaced by the four defaults, and
        /// after a successful save it is replaced again by LoadPage.
        /// </summary>
        [BindProperty]
        public List<InvoiceChargeSettingDto>? Setting { get; set; }
        [BindProperty]
        public string Amount { get; set; }
        [BindProperty]
        public string CargoService { get; set; }
        [BindProperty]
        public string TipService { get; set; }
        [BindProperty]
        public string Percent { get; set; }
		public InvoiceChargeSettingModel(ApplicationService services, ITranslate translate)
		{
			_services = services;
			_translate = translate;
        }
        public async Task OnGet()
        {
            // Guid.Empty makes LoadPage take the default branch, so a first visit never queries
            // stored settings.
            await LoadPage(Guid.Empty);
        }

        /// <summary>
        /// Fills Setting either from the branch's stored settings or from four hard-coded
        /// templates, all with empty Ids, Amount 0 and Value "0".
        /// </summary>
        private async Task LoadPage(Guid branchId)
        {
            // Both the HasValue extension check and the comparison against Guid.Empty must pass
            // for stored data to be fetched. Otherwise the defaults below are built.
            if (branchId.HasValue() && branchId != Guid.Empty)
                Setting = await _services.GSaleCompanyServices.InvoiceChargeSetting.GetByBranchId(branchId);
            else
            {
                // Each template carries a Key and a ProductCode that identify the setting. The
                // Persian Name and Description values are display text.
                var cargoService = new InvoiceChargeSettingDto()
                {
                    Id = Guid.Empty,
                    Key = "ShippingCostService",
                    ProductCode = "DefaultCargoServiceProductId",
                    Amount = 0,
                    DepartmentId = Guid.Empty,
                    DepartmentName = string.Empty,
                    Description = string.Empty,
                    Name = "تعیین خدمت هزینه حمل",
                    ProductName = string.Empty,
                    ServiceId = Guid.Empty,
                    TypeChargeCalCulate = false,
                    Value = "0"
                };
                var tipService = new InvoiceChargeSettingDto()
                {
                    Id = Guid.Empty,
                    Key = "TipCostService",
                    ProductCode = "DefaultTipServiceProductId",
                    Amount = 0,
                    DepartmentId = Guid.Empty,
                    DepartmentName = string.Empty,
                    Description = string.Empty,
                    Name = "تعیبن خدمت هزینه انعام",
                    ProductName = string.Empty,
                    ServiceId = Guid.Empty,
                    TypeChargeCalCulate = false,
                    Value = "0"
                };
                // The percent-based cargo entry is the only template with TypeChargeCalCulate set
                // to true. The other three use false.
                var percentDefaultCargoService = new InvoiceChargeSettingDto()
                {
                    Id = Guid.Empty,
                    Key = "PercentDefaultCargoService",
                    ProductCode = "PercentDefaultCargoService",
                    Amount = 0,
                    DepartmentId = Guid.Empty,
                    DepartmentName = string.Empty,
                    Description = "درصد مبلغ پیشفرض هزینه حمل",
                    Name = "تعیین درصد تعرفه حمل",
                    ProductName = string.Empty,
                    ServiceId = Guid.Empty,
                    TypeChargeCalCulate = true,
                    Value = "0"
                };
                // Preset cargo amount template. Like the percent entry, its Key and ProductCode
                // hold the same string.
                var CargoCostPresetAmount = new InvoiceChargeSettingDto()
                {
                    Id = Guid.Empty,
                    Key = "CargoCostPresetAmount",
                    ProductCode = "CargoCostPresetAmount",
                    Amount = 0,
                    DepartmentId = Guid.Empty,
                    DepartmentName = string.Empty,
                    Description = "مبلغ پیشفرض هزینه حمل",
                    Name = "تعیین مبلغ پیشفرض هزینه حمل",
                    ProductName = string.Empty,
                    ServiceId = Guid.Empty,
                    TypeChargeCalCulate = false,
                    Value = "0"
                };
                // The list order is cargo, tip, percent, preset amount, which sets the order the
                // form shows them in.
                Setting = new List<InvoiceChargeSettingDto>() { cargoService, tipService, percentDefaultCargoService, CargoCostPresetAmount };
            }
        }

        public async Task<IActionResult> OnPostInsert()
        {
            // If Setting is null, the lifted comparison null > 0 is false. An empty list also
            // fails, so both cases go to the error notification without calling Save.
            if (Setting?.Count > 0)
            {
                // The whole posted list is saved in one call, including entries whose Id is still
                // Guid.Empty.
                await _services.GSaleCompanyServices.InvoiceChargeSetting.Save(Setting);
                // A null BranchId maps to Guid.Empty, so after saving without a branch, Setting is
                // rebuilt from the four default templates.
                await LoadPage(BranchId.HasValue ? BranchId.Value : Guid.Empty);
                // The success text is passed through ITranslate before being placed in ViewData.
                ViewData[GeneralMessage.SuccessNotification] = _translate.GetValue("تنظیمات ذخیره شد");
            }
            else
                ViewData[GeneralMessage.ErrorNotification] = _translate.GetValue("عملیات ناموفق");
            // Both branches return the same page rather than redirecting. In the error case the
            // page therefore keeps whatever Setting was bound from the form.
            return Page();
        }
    }
}
