/*
 * Builds a shareable link for previewing a survey. The handler reads the IsCloud setting to decide
 * the database index, takes a customer code from the correspondent repository, and packs these
 * with the login's lock serial into a description string. It then sends CreateSurveyLinkCommand
 * through the mediator, which returns a key string, and joins that key onto the current request's
 * base URL.
 */
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyLink.Commands;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Shared.Common;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries
{
    public class GetSampleSurveyLinkQuery : FilterModel, IRequest<BaseCommandResponse<string>>
    {
        public int SurveyId { get; set; }
    }

    internal sealed class GetSampleSurveyLinkQueryHandler : IRequestHandler<GetSampleSurveyLinkQuery, BaseCommandResponse<string>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IConfiguration _configuration;
        private readonly IMediator _mediator;

        private readonly ITokenHelper _tokenHelper;

        IHttpContextAccessor _httpContextAccessor;


        public GetSampleSurveyLinkQueryHandler(IUnitOfWorkContext unitOfWorkContext, IConfiguration configuration, IMediator mediator, ITokenHelper tokenHelper,IHttpContextAccessor _httpContextAccessor)
        {

            _tokenHelper = tokenHelper;

            _unitOfWorkContext = unitOfWorkContext;

            _configuration = configuration;

            _mediator = mediator;

            this._httpContextAccessor = _httpContextAccessor;

        }

        public async Task<BaseCommandResponse<string>> Handle(GetSampleSurveyLinkQuery request, CancellationToken cancellationToken)
        {


            // Value is null when the Configuration:IsCloud setting is absent, and the Equals call
            // below would then throw.
            var isCloud = _configuration.GetSection("Configuration").GetSection("IsCloud").Value;

            // The comparison ignores case, so "True" or "TRUE" also select cloud mode; any other
            // text counts as not cloud.
            bool isCloudInfo = isCloud.Equals("true", StringComparison.CurrentCultureIgnoreCase);

            // Cloud mode keeps index 0; otherwise the index comes from the logged-in user's
            // connection section.
            int databaseIndex = 0;

            if (!isCloudInfo)
            {

                databaseIndex = _tokenHelper.LoginInfo.ConnectionSection.ServerIndex;

            }


            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            long customerCode = await unitOfWork.CorrespondentRepository.GetFirst();
            // For lock serial ABC, survey 7, database index 2 and customer code 15 this yields
            // "lockSerial = ABC & surveyId = 7 & fiscalYear = 0 & factorCode = 0 & databaseIndex =
            // 2&customerCode=15". Fiscal year and factor code are always 0 here.
            string description = "lockSerial = " + _tokenHelper.LoginInfo.LockSerial + " & surveyId = " + request.SurveyId.ToString() + 
                                  " & fiscalYear = " + (0).ToString() + " & factorCode = " + (0).ToString() + 
                                  " & databaseIndex = " + (databaseIndex).ToString() + "&customerCode=" + (customerCode).ToString();



            var httpRequest = _httpContextAccessor.HttpContext.Request;
            // Built from the current request's scheme, host and path base, so the link points back
            // at whichever host served this call. HttpContext must be present for this to work.
            string baseUrl = $"{httpRequest.Scheme}://{httpRequest.Host}{httpRequest.PathBase}";

            var link = await _mediator.Send(new CreateSurveyLinkCommand()
            {
                Link = description,
                SurveyId = request.SurveyId,
                CustomerCode = customerCode,
                LockSerial = _tokenHelper.LoginInfo.LockSerial,
                DatabaseIndex = databaseIndex

            }, cancellationToken);
           

            // link.Data is the string returned by CreateSurveyLinkCommand's handler, appended as
            // is after "data=".
            return BaseCommandResponse<string>.Success(
                baseUrl + "/su/st?data=" + link.Data
                );

       

        }

    }
}
