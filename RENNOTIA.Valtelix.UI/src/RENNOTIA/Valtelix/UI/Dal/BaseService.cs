/*
 * Base class for UI data-access services, holding the mediator, HTTP context accessor, token
 * helper, translator and tax and other service clients that subclasses use. The constructor only
 * stores each dependency in a protected readonly field, with no checks. Subclasses read the
 * current login through LoginInfo and get database connections from GetConnection.
 */
using System.Runtime.Serialization.DataContracts;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Models;
using System.Collections.Concurrent;
using System.Text.Json.Serialization.Metadata;

namespace RENNOTIA.Valtelix.UI.Dal
{
    public class BaseService
    {

        protected readonly MediatR.IMediator _mediator;
        protected readonly ITokenHelper _tokenHelper;
        protected readonly ITranslate _translate;
        protected readonly Microsoft.AspNetCore.Http.IHttpContextAccessor _httpContextAccessor;
        protected readonly ITalrozaService _talrozaService;
        protected readonly IGheyasService _gheyasService;
        protected readonly ITaxKeysanService _keysunService;
        protected readonly ITaxDirectService _taxService;
        /// <summary>
        /// Evaluated on every access rather than cached, so it always returns whatever the token
        /// helper holds at that moment.
        /// </summary>
        protected TGn_LoginInfo LoginInfo =>_tokenHelper.LoginInfo;
        public BaseService(MediatR.IMediator mediator, Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor, ITalrozaService talrozaService, IGheyasService gheyasService, ITokenHelper tokenHelper, ITranslate translate, ITaxKeysanService keysunService, ITaxDirectService taxService)
        {
            _mediator = mediator;
            _talrozaService = talrozaService;
            _gheyasService = gheyasService;
            _tokenHelper = tokenHelper;
            _httpContextAccessor = httpContextAccessor;
            _translate = translate;
            _keysunService = keysunService;
            _taxService = taxService;
        }
        /// <summary>
        /// Returns the caller's connection when one is passed, so it can be shared across calls.
        /// With null or no argument, it asks ConnectionManager for one.
        /// </summary>
        public static System.Data.Common.DbConnection GetConnection(System.Data.Common.DbConnection connection = null) =>
                connection ?? 
                global::Utils.ConnectionManager.GetConnection();
    }
}
