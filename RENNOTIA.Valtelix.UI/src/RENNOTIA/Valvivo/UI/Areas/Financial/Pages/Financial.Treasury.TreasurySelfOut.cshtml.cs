/*
 * Razor page model for a grid list of TreasurySelfOutDoc items; it passes the mediator to its base
 * class.
 */
using Microsoft.AspNetCore.Mvc;
using MediatR;
using RENNOTIA.Valtelix.Financial.Domain.Treasury;
using RENNOTIA.Valtelix.Financial.Application.Topics.Treasury;

namespace RENNOTIA.Valvivo.UI.Areas.Financial.Pages;

public class TreasurySelfOutModel : GridDataListPageModel<TreasurySelfOutDoc>
{
    public TreasurySelfOutModel(IMediator mediator) : base (mediator){}
    
    /// <summary>
    /// Bound only on POST requests, because BindProperty skips GET unless SupportsGet is set.
    /// </summary>
    [BindProperty] public string? ExtraParamsJson { get; set; }
    
}
