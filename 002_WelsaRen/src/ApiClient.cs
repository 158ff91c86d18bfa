// PLACEHOLDER, to be replaced by the coordinator with the real ApiClient.cs (the HTTP client of
// IDefaultApi written on another branch). Only its entry point is here so that CoreTypes.API builds.
using System;
using Microsoft.FSharp.Core;

namespace WelsaRen
{
    public static class ApiClient
    {
        public static Shared.IDefaultApi create(FSharpFunc<Unit, string> serverUrl)
        {
            throw new NotImplementedException("Placeholder: the HTTP client of IDefaultApi lands from another branch.");
        }
    }
}
