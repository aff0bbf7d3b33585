/*
 * Calls a remote club service over HTTP through the named client "Zennenex". Each public operation
 * first gets a login token from GetTokenAsync, which keeps it in _token and logs in again with
 * configured credentials when it is missing or older than five hours. The operation then sets the
 * Authorization header to the configured TalrozaToken and puts "Bearer " plus the login token into
 * the request body. It posts to its endpoint and turns a non-OK reply into a failed result
 * carrying the remote error text. The token cache lives on this instance, so it lasts only as long
 * as the instance does.
 */
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Discount;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Login;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.Invoice;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.ProductAndCategory;
using RENNOTIA.Valtelix.Application.Utils;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc;

namespace RENNOTIA.Valtelix.Infrastructure.Services;

public class ZennenexClubService : IZennenexClubService
{
    /// <summary>
    /// A factory, so every operation creates its own client from the "Zennenex" registration.
    /// </summary>
    private IHttpClientFactory _httpClient;
    private IConfiguration _configuration;

    public ZennenexClubService(IHttpClientFactory httpClient, IConfiguration configuration)
    {
        _httpClient = httpClient;
        _configuration = configuration;
    }

    /// <summary>
    /// Sends the whole product and category set. It returns a token error, the remote error
    /// message, a generic error, or the deserialized OK body.
    /// </summary>
    public async Task<ZennenexResultDto<ZennenexDefaultResult>> UpdateProductCategories(ProductCategoriesFullBodyDto allProductCategory)
    {
        var client = _httpClient.CreateClient("Zennenex");
        var tokenResult = await GetTokenAsync();
        // No request is sent when a token cannot be obtained.
        if (!tokenResult.IsSuccessfull)
        {
            return new ZennenexResultDto<ZennenexDefaultResult>("خطایی در دریافت توکن رخ داد");
        }
        // TryAddWithoutValidation adds to any existing values, so removing first leaves exactly
        // one Authorization value on this client.
        client.DefaultRequestHeaders.Remove("Authorization");
        // The transport header carries the configured TalrozaToken. The club's own login token
        // travels in the request body instead.
        client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", _configuration["Configuration:TalrozaToken"]);

        // If the cached token is null, the body gets the bare prefix "Bearer ".
        allProductCategory.ZennenexToken = "Bearer " + tokenResult.Results!.FirstOrDefault();

        // The post is outside the try block, so exceptions raised while sending reach the caller
        // and are not logged here.
        var result = await client.PostAsJsonAsync("api/RNS/CCB/Zennenex/ZennenexUpdateProductCategories", allProductCategory);
        try
        {
            // The error body must look like {"Message":{"errorMessage":"..."}}. A body that is not
            // JSON, or that lacks either property, throws here and takes the catch path below.
            if (result.StatusCode != System.Net.HttpStatusCode.OK)
            {
                using var errorDocument = System.Text.Json.JsonDocument
                    .Parse(await result.Content.ReadAsStringAsync());
                var errMessage = errorDocument
                    .RootElement.GetProperty("Message").GetProperty("errorMessage").GetString();
                return new ZennenexResultDto<ZennenexDefaultResult>(errMessage);
            }
        }
        catch (System.Exception ex)
        {
            // Only the exception message is logged; the caller gets a fixed translated text
            // instead.
            FileLogger.LogError("UpdateProductCategories Error: " + ex.Message);
            return new ZennenexResultDto<ZennenexDefaultResult>("خطایی در ارسال دسته بندی ها رخ داد");
        }
        // Only an OK reply reaches this point, and its body is read as the typed result.
        return await result.Content.ReadFromJsonAsync<ZennenexResultDto<ZennenexDefaultResult>>();
    }
    /// <summary>
    /// Same flow as the product category sync, posted to the invoice endpoint with a different log
    /// label and fallback text.
    /// </summary>
    public async Task<ZennenexResultDto<ZennenexDefaultResult>> UpdateInvoices(InvoiceSyncWrapper invoiceSyncWrapper)
    {
        var client = _httpClient.CreateClient("Zennenex");
        var tokenResult = await GetTokenAsync();
        if (!tokenResult.IsSuccessfull)
        {
            return new ZennenexResultDto<ZennenexDefaultResult>("خطایی در دریافت توکن رخ داد");
        }
        client.DefaultRequestHeaders.Remove("Authorization");
        client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", _configuration["Configuration:TalrozaToken"]);

        invoiceSyncWrapper.ZennenexToken = "Bearer " + tokenResult.Results!.FirstOrDefault();
        var result = await client.PostAsJsonAsync("api/RNS/CCB/Zennenex/ZennenexUpdateInvoices", invoiceSyncWrapper);
        try
        {
            if (result.StatusCode != System.Net.HttpStatusCode.OK)
            {
                using var errorDocument = System.Text.Json.JsonDocument
                    .Parse(await result.Content.ReadAsStringAsync());
                var errMessage = errorDocument
                    .RootElement.GetProperty("Message").GetProperty("errorMessage").GetString();
                return new ZennenexResultDto<ZennenexDefaultResult>(errMessage);
            }
        }
        catch (System.Exception ex)
        {
            FileLogger.LogError("UpdateInvoice Error: " + ex.Message);
            return new ZennenexResultDto<ZennenexDefaultResult>("خطایی در ارسال فاکتور ها رخ داد");
        }
        return await result.Content.ReadFromJsonAsync<ZennenexResultDto<ZennenexDefaultResult>>();
    }
    /// <summary>
    /// Same token and header flow, but the reply is typed as a restaurant discount result.
    /// </summary>
    public async Task<ZennenexResultDto<RestaurantDiscountResultDto>> GetDiscountV2(RestaurantDiscountRequestV2 discountRequest)
    {
        var client = _httpClient.CreateClient("Zennenex");
        var tokenResult = await GetTokenAsync();
        if (!tokenResult.IsSuccessfull)
        {
            return new ZennenexResultDto<RestaurantDiscountResultDto>("خطایی در دریافت توکن رخ داد");
        }
        client.DefaultRequestHeaders.Remove("Authorization");
        client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", _configuration["Configuration:TalrozaToken"]);

        discountRequest.ZennenexToken = "Bearer " + tokenResult.Results!.FirstOrDefault();

        var result = await client.PostAsJsonAsync("api/RNS/CCB/Zennenex/ZennenexGetDiscountV2", discountRequest);
        try
        {
            if (result.StatusCode != System.Net.HttpStatusCode.OK)
            {
                using var errorDocument = System.Text.Json.JsonDocument
                    .Parse(await result.Content.ReadAsStringAsync());
                var errMessage = errorDocument
                    .RootElement.GetProperty("Message").GetProperty("errorMessage").GetString();
                return new ZennenexResultDto<RestaurantDiscountResultDto>(errMessage);
            }
        }
        catch (System.Exception ex)
        {
            FileLogger.LogError("GetDiscountV2 Error: " + ex.Message);
            return new ZennenexResultDto<RestaurantDiscountResultDto>("خطایی در دریافت تخفیف رخ داد");
        }
        return await result.Content.ReadFromJsonAsync<ZennenexResultDto<RestaurantDiscountResultDto>>();
    }

    /// <summary>
    /// Same token and header flow, posted to the endpoint that records a discount as used.
    /// </summary>
    public async Task<ZennenexResultDto<ZennenexDefaultResult>> SetDiscountUsed([FromBody] RestaurantSetDiscountUsedRequest usedRequest)
    {
        var client = _httpClient.CreateClient("Zennenex");
        var tokenResult = await GetTokenAsync();
        if (!tokenResult.IsSuccessfull)
        {
            return new ZennenexResultDto<ZennenexDefaultResult>("خطایی در دریافت توکن رخ داد");
        }
        client.DefaultRequestHeaders.Remove("Authorization");
        client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", _configuration["Configuration:TalrozaToken"]);

        usedRequest.ZennenexToken = "Bearer " + tokenResult.Results!.FirstOrDefault();
        var result = await client.PostAsJsonAsync("api/RNS/CCB/Zennenex/ZennenexSetDiscountUsed", usedRequest);
        try
        {
            if (result.StatusCode != System.Net.HttpStatusCode.OK)
            {
                using var errorDocument = System.Text.Json.JsonDocument
                    .Parse(await result.Content.ReadAsStringAsync());
                var errMessage = errorDocument
                    .RootElement.GetProperty("Message").GetProperty("errorMessage").GetString();
                return new ZennenexResultDto<ZennenexDefaultResult>(errMessage);
            }
        }
        catch (System.Exception ex)
        {
            FileLogger.LogError("SetDiscountUsed Error: " + ex.Message);
            return new ZennenexResultDto<ZennenexDefaultResult>("خطایی در ثبت تخفیف رخ داد");
        }
        return await result.Content.ReadFromJsonAsync<ZennenexResultDto<ZennenexDefaultResult>>();
    }

    /// <summary>
    /// Sends the configured TalrozaToken as the header. A failed login is logged and still returned
    /// to the caller.
    /// </summary>
    private async Task<ZennenexResultDto<LoginResultDto>> LoginByCredential(LoginDto dto)
    {
        // Here the header is added without removing an existing value first.
        var client = _httpClient.CreateClient("Zennenex");
        client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", _configuration["Configuration:TalrozaToken"]);
        // The reply body is read as a login result whatever the HTTP status, so success is judged
        // only by its IsSuccessfull flag.
        var result = await (await client.PostAsJsonAsync("api/RNS/CCB/Zennenex/ZennenexLoginByCredential", dto)).Content.ReadFromJsonAsync<ZennenexResultDto<LoginResultDto>>();
        if (!result.IsSuccessfull)
        {
            FileLogger.LogError(result.ErrorMessage);
        }
        return result;
    }

    /// <summary>
    /// Holds the token together with the local time it was obtained. It is null until the first
    /// successful login.
    /// </summary>
    private (string, DateTime)? _token;

    public async Task<ZennenexResultDto<string>> GetTokenAsync()
    {
        // Refreshes when no token is cached or the cached one is more than five hours old. For
        // example, a token stored at 08:00 is reused until just after 13:00 local time.
        if (!_token.HasValue || _token.Value.Item2 < DateTime.Now.AddHours(-5))
        {
            var loginResult = await LoginByCredential(new LoginDto()
            {
                CustomerId = _configuration["ZennenexClub:CustomerId"],
                UserName = _configuration["ZennenexClub:UserName"],
                Password = _configuration["ZennenexClub:Password"],
            });
            // Only a successful login replaces the cache, and it takes the first result's Token,
            // which may be null. A failed login returns its error and leaves any older cached
            // token untouched.
            if (loginResult.IsSuccessfull)
                _token = (loginResult.Results.FirstOrDefault()?.Token, DateTime.Now);
            else
                return new ZennenexResultDto<string>(loginResult.ErrorMessage);

        }
        // Wraps the cached token as a one-element list, which is why callers read it with
        // FirstOrDefault.
        return new ZennenexResultDto<string>()
        {
            IsSuccessfull = true,
            Results = new List<string>() { _token?.Item1 }
        };
    }

}
