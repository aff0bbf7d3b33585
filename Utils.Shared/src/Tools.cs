/*
 * Server-side helpers on top of TeamTools: host and client network identity, a captcha image whose
 * text is kept in the session, and checks of passwords and uploaded files against the policies
 * held by ContextManager. The two checks return nothing when the input passes and throw an
 * Exception with a Persian message at the first rule broken, so callers run them as guards before
 * going on. CaptchaImage stores the generated text only when a current request exists, under a
 * session key built from cid.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Drawing.Imaging;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using RENNOTIA.Shared.Common.Enums;

namespace Utils;

public class Tools : TeamTools
{
    public static string GetHostName() => Dns.GetHostName();

    /// <summary>
    /// Null when there is no current request or no remote address; the address is mapped to its
    /// IPv4 form before being turned to text.
    /// </summary>
    public static string? GetUserIp() => ContextManager.HttpContext?.Connection.RemoteIpAddress?.MapToIPv4().ToStringEmpty();

    public static string? GetMacAddress()
    {
        List<string> macAddresses = new List<string>();

        foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (nic.OperationalStatus == OperationalStatus.Up)
            {
                var strMac = nic.GetPhysicalAddress().ToStringEmpty();

                // The length test drops interfaces with empty or short physical addresses, and
                // IndexOf keeps each address only once.
                if (strMac.Length > 10 && macAddresses.IndexOf(strMac) < 0)
                    macAddresses.Add(nic.GetPhysicalAddress().ToStringEmpty());
            }
        }

        // Addresses of all interfaces that are up, joined by commas.
        return macAddresses.Join(",");
    }

    public static IActionResult CaptchaImage(string cid)
    {
        string digits = "";
        for (int i = 0; i < 5; i++)
        {
            int key = 0;
            // Each of the five characters picks its own kind: key 1 gives a digit, 2 an uppercase
            // letter, and 3 or any other value a lowercase letter. For Mixed, GetInt32(3) draws 0
            // to 2, so a 0 falls to the lowercase default.
            switch (ContextManager.CaptchaType)
            {
                case CaptchaType.FixDigits:
                    key = RandomNumberGenerator.GetInt32(3);
                    if (key == 1)
                        key = 3;
                    break;
                case CaptchaType.OnlyDigits:
                    key = 1;
                    break;
                default:
                    key = RandomNumberGenerator.GetInt32(3);
                    break;
            }

            switch (key)
            {
                case 1:
                    int r1 = RandomNumberGenerator.GetInt32(0, 9);
                    digits += r1.ToString();
                    break;
                case 2:
                    int r2 = RandomNumberGenerator.GetInt32(65, 90);
                    digits += Convert.ToChar(r2);
                    break;
                case 3:
                    int r3 = RandomNumberGenerator.GetInt32(97, 122);
                    digits += Convert.ToChar(r3);
                    break;
                default:
                    int rd = RandomNumberGenerator.GetInt32(97, 122);
                    digits += Convert.ToChar(rd);
                    break;
            }
        }

        // The cid in the key keeps several captchas in one session from overwriting each other's
        // text.
        ContextManager.HttpContextAccessor?.HttpContext?.Session.SetString("CaptchaImageText" + cid, digits);

        RandomImage img = new RandomImage(digits, 300, 75);

        MemoryStream ms = new MemoryStream();
        img.Image.Save(ms, ImageFormat.Jpeg);
        return new FileContentResult(ms.ToArray(), "image/jpeg");
    }

    public static void CheckPasswordPolicy(string password)
    {
        // A null policy, or a policy type with no case below, matches nothing, so the password is
        // then accepted unchecked.
        switch (ContextManager.PasswordPolicy?.PolicyType)
        {
            case PasswordPolicyType.None:
                // With MinLength 6 and MaxLength 12 this builds "^.{6,12}$" and rejects a
                // 5-character password.
                if(new Regex("^.{" + ContextManager.PasswordPolicy.MinLength + "," + ContextManager.PasswordPolicy.MaxLength + "}$").IsMatch(password).Not())
                    throw new Exception("تعداد کاراکترهای کلمه عبور بایستی حداقل " + ContextManager.PasswordPolicy.MinLength + " و حداکثر " + ContextManager.PasswordPolicy.MaxLength + " باشد.");
                break;
            case PasswordPolicyType.DigitAndLetter:
                if(new Regex("^(?=.*\\d)(?=.*[a-zA-Z]).{" + ContextManager.PasswordPolicy.MinLength + "," + ContextManager.PasswordPolicy.MaxLength + "}$").IsMatch(password).Not())
                    throw new Exception("تعداد کاراکترهای کلمه عبور بایستی حداقل " + ContextManager.PasswordPolicy.MinLength + " و حداکثر " + ContextManager.PasswordPolicy.MaxLength + " و همچنین شامل حداقل یک عدد و یک کاراکتر انگلیسی باشد.");
                break;
            case PasswordPolicyType.FixDigits:
                // The lookaheads need a digit, one of !@#$%^&*, a lowercase and an uppercase
                // letter anywhere, and the length range then covers the whole password.
                if(new Regex("(^(?=.*\\d)(?=.*[!@#$%^&*])(?=.*[a-z])(?=.*[A-Z]).{" + ContextManager.PasswordPolicy.MinLength + "," + ContextManager.PasswordPolicy.MaxLength + "}$)").IsMatch(password).Not())
                    throw new Exception("تعداد کاراکترهای کلمه عبور بایستی حداقل " + ContextManager.PasswordPolicy.MinLength + " و حداکثر " + ContextManager.PasswordPolicy.MaxLength + " و همچنین شامل حداقل یک عدد، یک کاراکتر انگلیسی بزرگ، یک کاراکتر انگلیسی کوچک و یک کاراکتر خاص باشد.");
                break;
        }
    }

    public static void CheckAllowUploadFile(string fileName, byte[] fileData, int fileCount, string[]? allowFileExtension = null)
    {
        var allowCount = ContextManager.UploadFilePolicy.AllowFileCount;
        // fileCount is compared with the policy's allowed count before any single-file test.
        if ((allowCount >= fileCount).Not())
            throw new Exception("تعداد فایل مجاز برای پیوست " + allowCount + " می باشد.");

        // An empty argument falls back to the policy's list of extensions.
        if (allowFileExtension.IsEmpty())
            allowFileExtension = ContextManager.UploadFilePolicy.AllowFileExtension;

        if (((fileData?.Length ?? 0) > 0).Not())
            throw new Exception("حجم فایل " + fileName + "، بایستی بیش از 0 بایت باشد.");

        if (allowFileExtension?.Length > 0)
        {
            // Path.GetExtension keeps the dot, so list entries must be lowercase with a leading
            // dot, such as ".pdf", to match.
            var fileType = Path.GetExtension(fileName).ToStringEmpty().ToLower();
            if (allowFileExtension.Contains(fileType).Not())
                throw new Exception("فایل " + fileName + "، مجاز برای پیوست نمی باشد.");
        }

        // A name with more than one dot fails: "report.pdf.exe" splits into three parts.
        if (fileName.Split(".").Length > 2)
            throw new Exception("فایل " + fileName + "، مجاز برای پیوست نمی باشد.");

        var allowSize = ContextManager.UploadFilePolicy.AllowFileSize;
        // The limit is inclusive, so a file of exactly AllowFileSize bytes passes.
        if ((allowSize >= (fileData?.Length ?? 0)).Not())
            throw new Exception("حجم فایل " + fileName + "، بیش از " + allowSize + " بایت می باشد.");
    }
}
