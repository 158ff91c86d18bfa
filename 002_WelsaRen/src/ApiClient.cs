using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Newtonsoft.Json;
using Thoth.Json.Net;

namespace WelsaRen {
  /// <summary>
  /// The IDefaultApi record over HTTP: each field POSTs its argument, Thoth-encoded, to
  /// {server}/api/IDefaultApi/{Field} and decodes the JSON reply. The server encodes and decodes
  /// with the same coders (encode, decode), so both sides agree on the format.
  /// </summary>
  public static class ApiClient {
    /// <summary>The coders both sides use: field names as declared, int64 as a JSON string.</summary>
    public static readonly ExtraCoders extra = Extra.withInt64(Extra.empty);

    static readonly FSharpOption<CaseStrategy> caseStrategy = FSharpOption<CaseStrategy>.Some(CaseStrategy.PascalCase);

    static readonly HttpClient http = new HttpClient();

    public static string encode(Type type, object value) =>
      Encode.AutoModule.LowLevel.generateEncoderCached<object>(type, caseStrategy, FSharpOption<ExtraCoders>.Some(extra), FSharpOption<bool>.None).Invoke(value).ToString(Formatting.None);

    public static object decode(Type type, string json) {
      FSharpResult<object, string> result = Decode.fromString(Decode.AutoModule.LowLevel.generateDecoderCached<object>(type, caseStrategy, FSharpOption<ExtraCoders>.Some(extra)), json);
      if (result.IsError) {
        throw new FormatException(result.ErrorValue);
      }
      return result.ResultValue;
    }

    public static Shared.IDefaultApi create(FSharpFunc<Unit, string> serverUrl) {
      MethodInfo call = typeof(ApiClient).GetMethod(nameof(ApiClient.call), BindingFlags.NonPublic | BindingFlags.Static);
      object[] fields = FSharpType.GetRecordFields(typeof(Shared.IDefaultApi), FSharpOption<BindingFlags>.None)
        .Select(field => call.MakeGenericMethod(field.PropertyType.GetGenericArguments()[0], field.PropertyType.GetGenericArguments()[1].GetGenericArguments()[0]).Invoke(null, new object[] { serverUrl, field.Name }))
        .ToArray();
      return (Shared.IDefaultApi)FSharpValue.MakeRecord(typeof(Shared.IDefaultApi), fields, FSharpOption<BindingFlags>.None);
    }

    /// <summary>One field's function: each run of the async reads the server address and makes one request.</summary>
    static FSharpFunc<TArg, FSharpAsync<TResult>> call<TArg, TResult>(FSharpFunc<Unit, string> serverUrl, string name) =>
      FSharpFunc<TArg, FSharpAsync<TResult>>.FromConverter(arg =>
        FSharpAsync.FromContinuations(FSharpFunc<Tuple<FSharpFunc<TResult, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>.FromConverter(continuations => {
          post<TArg, TResult>(serverUrl.Invoke(null), name, arg).ContinueWith(task => task.IsFaulted ? continuations.Item2.Invoke(task.Exception.InnerException) : continuations.Item1.Invoke(task.Result));
          return null;
        })));

    static async Task<TResult> post<TArg, TResult>(string serverUrl, string name, TArg arg) {
      StringContent body = new StringContent(encode(typeof(TArg), arg), Encoding.UTF8, "application/json");
      using (HttpResponseMessage response = await http.PostAsync(serverUrl.TrimEnd('/') + "/api/IDefaultApi/" + name, body)) {
        string json = await response.Content.ReadAsStringAsync();
        if (!response.IsSuccessStatusCode) {
          throw new HttpRequestException(name + ": " + (int)response.StatusCode + " " + response.ReasonPhrase + " " + json, null, response.StatusCode);
        }
        return (TResult)decode(typeof(TResult), json);
      }
    }
  }
}
