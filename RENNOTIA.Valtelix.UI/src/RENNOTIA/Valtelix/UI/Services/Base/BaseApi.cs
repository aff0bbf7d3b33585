using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.UI.Models;

namespace RENNOTIA.Valtelix.UI.Services.Base;

/// <summary>
/// Base of the v1 API controllers (SaleApi, GeneralApi ...). They set no route of their own: an
/// action answers at &lt;controller&gt;/&lt;action&gt; (SaleApi/GetStoreList) through the program's
/// default route, the address the views call them at. A plain controller class, not a
/// ControllerBase: the actions use File for System.IO.File, and none uses ControllerBase's helpers.
/// </summary>
[Controller]
[RaisedErrorFilter]
public abstract class BaseApi(BaseApiConfig config, IMediator mediator, IHttpContextAccessor accessor)
{
    protected readonly IMediator _mediator = mediator;
    protected readonly ITranslate _translate = config.Translate;
    protected readonly ITokenHelper _tokenHelper = config.TokenHelper;
    protected readonly IHttpContextAccessor _httpContextAccessor = accessor;

    /// <summary>
    /// The logged-in user: fiscal year, branch, lock serial ...
    /// </summary>
    protected TGn_LoginInfo? LoginInfo => _tokenHelper.LoginInfo;

    /// <summary>
    /// The error's number for ErrorApiModel.ErrorCode: a database error's SQL Server number (the
    /// exception's own or that of one it wraps), else the exception's HResult.
    /// </summary>
    protected string GetErrorNumber(Exception ex)
    {
        for (var inner = ex; inner != null; inner = inner.InnerException)
        {
            if (inner is SqlException sqlException)
                return sqlException.Number.ToString();
        }

        return ex.HResult.ToString();
    }

    /// <summary>
    /// Ends the action with the error: the client gets it as the answer's body with status 500.
    /// Typed as the action's result, so an action can write return RaiseError&lt;T&gt;(error).
    /// </summary>
    protected T RaiseError<T>(ErrorApiModel error) => throw new RaisedErrorException(error);

    private sealed class RaisedErrorException(ErrorApiModel error) : Exception(error.Message)
    {
        public ErrorApiModel Error { get; } = error;
    }

    /// <summary>
    /// Turns an error raised with RaiseError into the answer.
    /// </summary>
    private sealed class RaisedErrorFilterAttribute : ExceptionFilterAttribute
    {
        public override void OnException(ExceptionContext context)
        {
            if (context.Exception is not RaisedErrorException raised)
                return;

            context.Result = new ObjectResult(raised.Error) { StatusCode = StatusCodes.Status500InternalServerError };
            context.ExceptionHandled = true;
        }
    }
}
