/*
 * Two POST endpoints let the signed-in user replace or clear their signature image and their
 * profile picture thumbnail. Each one first sends a command through MediatR with the posted bytes.
 * It then mirrors those bytes to a .jpg on disk named after the user code taken from the token
 * helper, or deletes that file when the bytes are null or empty. The disk step runs whatever the
 * command response says.
 */
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.User.Commands;
using RENNOTIA.Valtelix.UI.Services.v2.Base;
using RENNOTIA.Valtelix.UI.Utils;

namespace RENNOTIA.Valtelix.UI.Services.v2.General.Profile
{
    [Tags("General/Profile")]
    public sealed class Profile : GeneralApi
    {
        public Profile(IMediator mediator, IMapper mapper, ITokenHelper tokenHelper, ITranslate translate,
            IHttpContextAccessor httpContextAccessor, IWebHostEnvironment webHostEnvironment)
            : base(mediator, mapper, tokenHelper, translate,
                httpContextAccessor, webHostEnvironment)
        {
        }

        [HttpPost]
        public async Task<ActionResult<Application.Responses.BaseCommandResponse<bool>>> UpdateSign(
            [FromBody] UpdateProfileSignVm model)
        {
            var command = new UpdateUserSignCommand
            {
                Sign = model.Sign
            };
            var response = await _mediator.Send(command);
            // A null or zero-length Sign fails this pattern, so clearing the signature takes the
            // delete branch; for example, posting an empty array removes
            // <UserSignFolder>\<UserCode>.jpg.
            if (model.Sign is { Length: not 0 })
                await System.IO.File.WriteAllBytesAsync(
                    ConstManager.UserSignFolderPhysicallyAddress + "\\" + _tokenHelper.LoginInfo.UserCode + ".jpg",
                    model.Sign);
            else
                System.IO.File.Delete(ConstManager.UserSignFolderPhysicallyAddress + "\\" +
                                      _tokenHelper.LoginInfo.UserCode + ".jpg");

            // The mediator response is wrapped in Ok as it stands, so a failed command still
            // returns HTTP 200.
            return Ok(response);
        }

        [HttpPost]
        public async Task<ActionResult<Application.Responses.BaseCommandResponse<bool>>> UpdatePicThumb(
            [FromBody] UpdateProfilePicThumbVm model)
        {
            var command = new UpdateUserPicThumbCommand
            {
                PicThumb = model.PicThumb
            };
            var response = await _mediator.Send(command);
            // Same rule as UpdateSign but in the user image folder; both files are named
            // UserCode.jpg, so only the folder keeps them apart.
            if (model.PicThumb is { Length: not 0 })
                await System.IO.File.WriteAllBytesAsync(
                    ConstManager.UserImageFolderPhysicallyAddress + "\\" + _tokenHelper.LoginInfo.UserCode + ".jpg",
                    model.PicThumb);
            else
                System.IO.File.Delete(ConstManager.UserImageFolderPhysicallyAddress + "\\" +
                                      _tokenHelper.LoginInfo.UserCode + ".jpg");

            return Ok(response);
        }
    }
}
