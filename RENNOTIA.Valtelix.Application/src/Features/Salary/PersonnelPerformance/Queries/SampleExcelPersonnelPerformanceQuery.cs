/*
 * Builds a sample performance spreadsheet for a chosen year-month and filters, and returns a
 * relative URL to it. It fetches the performance wage factors and keeps only the codes the caller
 * listed. It then gets the personnel that have a wage ruling for the year-month, workshop, service
 * location and treaty row. A table is built with their equivalent code and name, plus one empty
 * column per requested day, hour, minute and amount flag of each factor. The file is saved under
 * the web root's temp_attachment folder. The import handler reads files in this column layout.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Queries
{
    public class SampleExcelPersonnelPerformanceQuery : IRequest<BaseCommandResponse<string>>
    {
        public long? WorkshopCode { get; set; }

        public long? ServiceLocationCode { get; set; }

        public long? TreatyRowCode { get; set; }

        public int YearMonth { get; set; }

        /// <summary>
        /// Codes of the wage factors to include; performance factors whose code is not in this list
        /// get no columns.
        /// </summary>
        public List<short> WageFactors { get; set; }
    }


    internal sealed class SampleExcelPersonnelPerformanceQueryHandler : IRequestHandler<SampleExcelPersonnelPerformanceQuery, BaseCommandResponse<string>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        private readonly Contracts.IHelpers.ITranslate _translate;

        private readonly IHttpContextAccessor _httpContextAccessor;

        private readonly IWebHostEnvironment _hostingEnvironment;
        public SampleExcelPersonnelPerformanceQueryHandler(IUnitOfWorkContext unitOfWorkContext, Contracts.IHelpers.ITranslate translate, IHttpContextAccessor httpContextAccessor, IWebHostEnvironment hostingEnvironment)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _httpContextAccessor = httpContextAccessor;
            _hostingEnvironment = hostingEnvironment;
        }

        public async Task<BaseCommandResponse<string>> Handle(SampleExcelPersonnelPerformanceQuery request, CancellationToken cancellationToken)
        {


            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var wageFactorRepository = unitOfWork.WageFactorRepository;
            var wageFactors = (await wageFactorRepository.GetItemsAsync(type: Enums.Salary.WageFactor.WageFactorType.Performance)).Result;

            wageFactors = wageFactors.Where(x => request.WageFactors.Contains(x.Code)).ToList();


            var personnelRepository = unitOfWork.PersonnelRepository;

            // The anonymous projection is turned into JSON and back into dictionaries so
            // ToDataTable can build columns from the property names. The columns follow the
            // property order: EquivalentCode, Name, WageRulingCode, StartDateLocal.
            DataTable excel = JsonSerializer.Deserialize<List<IDictionary<string, object>>>(
                  JsonSerializer.Serialize((await personnelRepository.GetItemsWithWageRulingAsync(yearMonth: request.YearMonth, workshopCode: request.WorkshopCode, serviceLocationCode: request.ServiceLocationCode, treatyRowCode: request.TreatyRowCode)).Result
                  .Select(x => new
                  {
                      x.EquivalentCode,
                      x.Name,
                      x.WageRulingCode,
                      x.StartDateLocal
                  }))).ToDataTable();



            // The first two columns are renamed by position, which relies on the projection order
            // above. Column 0 is where the import handler reads the equivalent code.
            excel.Columns[0].ColumnName = "کد معادل";
            excel.Columns[1].ColumnName = "نام";
            // WageRulingCode and StartDateLocal are projected and then removed by name, so the
            // sheet keeps only the code and name columns.
            excel.Columns.Remove("WageRulingCode");
            excel.Columns.Remove("StartDateLocal");


            // Headers use the converted factor name plus a suffix, one column for each flag that
            // is set. A factor with all four flags gets four columns, added in the order day,
            // hour, minute, amount.
            foreach (var wageFactor in wageFactors)
            {
                if (wageFactor.IsDay)
                    excel.Columns.Add(wageFactor.Name.ConvertArabicToPersian() + " روز");

                if (wageFactor.IsHour)
                    excel.Columns.Add(wageFactor.Name.ConvertArabicToPersian() + " ساعت");

                if (wageFactor.IsMinute)
                    excel.Columns.Add(wageFactor.Name.ConvertArabicToPersian() + " دقیقه");

                if (wageFactor.IsAmount)
                    excel.Columns.Add(wageFactor.Name.ConvertArabicToPersian());
            }


            // The GUID string without dashes has 32 hex characters. The first 20 are kept as the
            // file name, before .xlsx.
            var fileName = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20) + ".xlsx";

            var path = _httpContextAccessor.HttpContext?.Request.PathBase.Value.ToStringEmpty();

            // Example: a path base of /app gives /app/ and the URL
            // /app/temp_attachment/<name>.xlsx. An empty path base gives just / as the prefix.
            var baseUrl = path.EndsWith("/") ? path : path + "/";

            // The file goes on disk under WebRootPath/temp_attachment. The returned URL uses the
            // same folder name, so both must change together.
            var excelFile =
                Path.Combine(_hostingEnvironment.WebRootPath, "temp_attachment", fileName);


            excel.ExportExcel(excelFile, null, null, null, false);

            return new BaseCommandResponse<string>
            {
                Data = $"{baseUrl}temp_attachment/{fileName}",
            };
        }

    }

}
