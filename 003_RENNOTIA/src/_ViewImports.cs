using RENNOTIA.Valtelix.UI;
using Microsoft.AspNetCore.Html;
using RENNOTIA.Valtelix.UI.Components;
using Microsoft.Extensions.FileProviders;
using Utils;
using RENNOTIA.Shared.Common;
using Microsoft.AspNetCore.Http;
