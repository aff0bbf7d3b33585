/*
 * Registers a digital menu link for the logged-in lock serial and returns its new Id. A match on
 * mode, menu, hall and table stops the handler before any insert. Otherwise it reads configuration
 * to pick the server index and database name, builds the entity and inserts it. The response
 * carries either the new Id or 0 on a duplicate, with a translated message in both cases.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.DigitalMenuAggregate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Commands
{
    public class CreateDigitalMenuLinkCommandQuery : DigitalMenuLinkDto, IRequest<BaseCommandResponse<int>>
    {
    }

    internal sealed class CreateDigitalMenuLinkCommandQueryHandler :
        IRequestHandler<CreateDigitalMenuLinkCommandQuery, BaseCommandResponse<int>>
    {
        readonly IUnitOfWorkContext _unitOfWorkContext;
        readonly ITranslate _translate;
        private readonly ITokenHelper _tokenHelper;
        private readonly IConfiguration _configuration;
        public CreateDigitalMenuLinkCommandQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
            ITokenHelper tokenHelper, IConfiguration configuration)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _tokenHelper = tokenHelper;
            _configuration = configuration;
        }

        public async Task<BaseCommandResponse<int>> Handle(CreateDigitalMenuLinkCommandQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // The two leading nulls leave those filters open, so any existing row for this lock
            // serial with the same mode, menu, hall and table counts as a duplicate.
            List<DigitalMenuLinkDto> check = await unitOfWork.DigitalMenuLinkRepository.Get(null, null, _tokenHelper.LoginInfo.LockSerial,
                request.Mode, request.MenuCode, request.HallCode, request.TableCode);

            int result = 0;
            // On a duplicate the caller gets Data = 0 and a message instead of an error, and
            // nothing is written.
            if (check.Any())
            {
                return new BaseCommandResponse<int>
                {
                    Data = result,
                    Message = _translate.GetValue("اطلاعات قبلا وارد شده است")
                };
            }

            var isCloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value;
            // A missing IsCloud value counts as not cloud, and the compare ignores case, so "TRUE"
            // or "True" also turns cloud mode on.
            var cloud = isCloud != null && isCloud.Equals("true", StringComparison.CurrentCultureIgnoreCase);
            var section = _configuration.GetSection("ConnectionSections").Get<List<ConnectionSectionModel>>();
            short serverIndex = 0;
            var database = "";
            if (!cloud)
            {
                // Only non-cloud logins read a server index; in cloud mode serverIndex stays 0 and
                // is stored as that.
                serverIndex = _tokenHelper.LoginInfo.ConnectionSection.ServerIndex.ToShort(-1);
            }
            if (cloud)
            {
                // In cloud mode the database name comes from the lock serial alone: serial 1234
                // gives "G1234".
                database = ("G" + _tokenHelper.LoginInfo.LockSerial);
            }
            else
            {
                // The login's server index picks an entry in the ConnectionSections list, so index
                // 2 uses the third configured section's Database.
                database = section[serverIndex].Database;
            }

            // A null Mode or MenuCode becomes 0 through GetValueOrDefault, while HallCode and
            // TableCode are passed on as they are.
            var entity = new Domain.Entities.Restaurant.DigitalMenuAggregate.DigitalMenuLink(request.ShortUrl, _tokenHelper.LoginInfo.LockSerial, request.Mode.GetValueOrDefault(), request.MenuCode.GetValueOrDefault(),
                request.HallCode, request.TableCode, serverIndex, database);
            await unitOfWork.DigitalMenuLinkRepository.InsertAsync(entity);
            // Id is read only after InsertAsync has completed, so any key set by the insert is
            // what the caller receives.
            result = entity.Id;
            return new BaseCommandResponse<int>()
            {
                Data = result,
                Message = _translate.GetValue("اطلاعات با موفقیت انجام شد")
            };
        }
    }
}
