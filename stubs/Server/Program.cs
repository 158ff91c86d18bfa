// Stand-in for the backend the client talks to: an ASP.NET Core app (the SDK's own Kestrel) that
// serves the IDefaultApi functions the program calls, as POST /api/IDefaultApi/{Field} with the
// JSON format of WelsaRen.ApiClient, over in-memory state seeded from seed.json beside it.
// Start: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using WelsaRen;

namespace Server {
  public static class Program {
    public static void Main(string[] args) => build(args).Run();

    /// <summary>The app with its routes; Backend's methods named as IDefaultApi fields are the functions served.</summary>
    public static WebApplication build(string[] args) {
      Backend backend = new Backend(Seed.load(Path.Combine(AppContext.BaseDirectory, "seed.json")));
      var served = FSharpType.GetRecordFields(typeof(Shared.IDefaultApi), FSharpOption<BindingFlags>.None)
        .Select(field => (field, method: typeof(Backend).GetMethod(field.Name)))
        .Where(pair => pair.method != null)
        .ToDictionary(pair => pair.field.Name, pair => pair.method);
      foreach (var pair in served) {
        Type expected = typeof(FSharpFunc<,>).MakeGenericType(pair.Value.GetParameters()[0].ParameterType, typeof(FSharpAsync<>).MakeGenericType(pair.Value.ReturnType));
        if (typeof(Shared.IDefaultApi).GetProperty(pair.Key).PropertyType != expected) {
          throw new InvalidOperationException("Backend." + pair.Key + " does not match the IDefaultApi field's type");
        }
      }
      WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
      builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
      WebApplication app = builder.Build();
      app.MapPost("/api/IDefaultApi/{name}", async (string name, HttpRequest request) => {
        if (!served.TryGetValue(name, out MethodInfo method)) {
          return Results.NotFound();
        }
        string body = await new StreamReader(request.Body).ReadToEndAsync();
        try {
          object arg = ApiClient.decode(method.GetParameters()[0].ParameterType, body);
          object result = method.Invoke(backend, new[] { arg });
          return Results.Content(ApiClient.encode(method.ReturnType, result), "application/json");
        } catch (FormatException e) {
          return Results.BadRequest(e.Message);
        } catch (TargetInvocationException e) when (e.InnerException is UnauthorizedAccessException) {
          return Results.Unauthorized();
        } catch (TargetInvocationException e) when (e.InnerException is ArgumentException) {
          return Results.BadRequest(e.InnerException.Message);
        }
      });
      return app;
    }
  }
}
