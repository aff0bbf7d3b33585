/*
 * Lets the signed-in user replace or clear their signature image and profile thumbnail through two
 * POST endpoints. Each endpoint sends a MediatR command carrying the submitted bytes. It then
 * writes the same bytes to a .jpg file in a configured folder, named by the user code from the
 * login token. When the bytes are null or empty, it deletes that file instead. The command's
 * response is returned after the file step.
 */
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Dashboard.Requests.Commands;
using RENNOTIA.Valtelix.Application.Features.General.DropDowns.Requests.Queries;
using RENNOTIA.Valtelix.Application.Features.General.User.Commands;
using RENNOTIA.Valtelix.Application.Features.General.User.Queries.GetUserPicThumb;
using RENNOTIA.Valtelix.Application.Features.General.User.Queries.GetUserSign;
using RENNOTIA.Valtelix.Application.Features.Hris.OverTime.Requests.Queries;
using RENNOTIA.Valtelix.UI.Services.v2.Base;
using RENNOTIA.Valtelix.UI.Services.v2.Dashboard.Requests;
using RENNOTIA.Valtelix.UI.Utils;

namespace RENNOTIA.Valtelix.UI.Services.v2.General.Profile;

/// <summary>
/// All six dependencies go straight to GeneralApi, which supplies the _mediator and _tokenHelper
/// fields used below.
/// </summary>
[Tags("General/Profile")]
public sealed class Profile(IMediator mediator, IMapper mapper, ITokenHelper tokenHelper, ITranslate translate, IHttpContextAccessor httpContextAccessor, IWebHostEnvironment webHostEnvironment)
    : GeneralApi(mediator, mapper, tokenHelper, translate, httpContextAccessor, webHostEnvironment)
{
    #region UpdateSign
        [HttpPost]
        public async Task<ActionResult<Application.Responses.BaseCommandResponse<bool>>> UpdateSign(
            [FromBody] UpdateProfileSignVm model)
        {
            var command = new UpdateUserSignCommand
            {
                Sign = model.Sign
            };
            // The file step below runs after this call whatever the response holds.
            var response = await _mediator.Send(command);

            // The pattern matches only a non-null array with at least one byte, so null and empty
            // both take the delete branch. Example: user code 1042 maps to "1042.jpg" in the sign
            // folder, overwritten on every update.
            if (model.Sign is { Length: > 0 })
                await System.IO.File.WriteAllBytesAsync(ConstManager.UserSignFolderPhysicallyAddress + @"\" + _tokenHelper.LoginInfo.UserCode + ".jpg", model.Sign);
            else
                System.IO.File.Delete(ConstManager.UserSignFolderPhysicallyAddress + @"\" + _tokenHelper.LoginInfo.UserCode + ".jpg");
            return Ok(response);
        }
        #endregion

        #region UpdatePicThumb
        [HttpPost]
        public async Task<ActionResult<Application.Responses.BaseCommandResponse<bool>>> UpdatePicThumb(
            [FromBody] UpdateProfilePicThumbVm model)
        {
            var command = new UpdateUserPicThumbCommand
            {
                PicThumb = model.PicThumb
            };
            var response = await _mediator.Send(command);

            // Same rule as the signature, but the file goes to the user-image folder.
            if (model.PicThumb is { Length: > 0 })
                await System.IO.File.WriteAllBytesAsync(ConstManager.UserImageFolderPhysicallyAddress + @"\" + _tokenHelper.LoginInfo.UserCode + ".jpg", model.PicThumb);
            else
                System.IO.File.Delete(ConstManager.UserImageFolderPhysicallyAddress + @"\" + _tokenHelper.LoginInfo.UserCode + ".jpg");
            return Ok(response);
        }
        #endregion
    }
