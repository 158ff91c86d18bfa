/*
 * Checks how the Preview page picks a kind of preview from a MIME type, and how its init and
 * update load a file from a folder mounted as a drive of a test core. PreviewOf runs previewType
 * synchronously over an in-memory stream. Init swaps in a fresh core, a download manager that
 * ignores messages and a list that collects toasts. It then runs init's command and returns the
 * first message, which each test feeds to update itself. The class shares the "Shell" collection
 * because it replaces the same Helper globals as the other page tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using PreviewState = Pages.Preview.State;
using PreviewTypes = Pages.Preview.Types;
using WelsaRen;
using Xunit;
using DownloadModel = Services.DownloadManager.Types.Model;
using DownloadMsg = Services.DownloadManager.Types.Msg;

[Collection("Shell")]
public class PreviewTests
{
    /// <summary>
    /// A download manager core client with empty maps whose Dispatch drops every message.
    /// </summary>
    sealed class Downloads : CoreTypes.ICoreClient<DownloadModel, DownloadMsg>
    {
        public DownloadModel Model { get; } = new DownloadModel(MapModule.Empty<Guid, Services.DownloadManager.Types.DownloadModel>(), MapModule.Empty<string, Guid>());
        public void Dispatch(DownloadMsg msg) { }
    }

    /// <summary>
    /// The metadata size is the content length. previewType reads the bytes from a MemoryStream,
    /// and the call blocks until the async result is ready.
    /// </summary>
    static PreviewTypes.Preview PreviewOf(string mimeType, byte[] content) =>
        FSharpAsync.RunSynchronously(PreviewState.previewType("/f", new Shared.FileMetaData("f", content.Length, mimeType, DateTime.UtcNow),
            new StreamExtensions.SystemStreamStream(new MemoryStream(content), FSharpOption<bool>.Some(true))), null, null);

    /// <summary>
    /// Image, audio and video types are streamable. text/plain is read into a Raw preview holding
    /// the same bytes. octet-stream and an empty type are neither streamable nor raw.
    /// </summary>
    [Theory]
    [InlineData("image/png", true, false)]
    [InlineData("audio/mpeg", true, false)]
    [InlineData("video/mp4", true, false)]
    [InlineData("text/plain", false, true)]
    [InlineData("application/octet-stream", false, false)]
    [InlineData("", false, false)]
    public void PreviewTypeFollowsTheMimeType(string mimeType, bool streamable, bool raw)
    {
        var preview = PreviewOf(mimeType, new byte[] { 104, 105 });
        Assert.Equal(streamable, preview.IsStreamable);
        Assert.Equal(raw, preview.IsRaw);
        if (raw) Assert.Equal(new byte[] { 104, 105 }, ((PreviewTypes.Preview.Raw)preview).Item);
    }

    /// <summary>Runs init for a file of a mounted folder and returns the model and the one message its command sends.</summary>
    static (PreviewTypes.Model, PreviewTypes.Msg) Init(string folder, string fileName, List<string> toasts)
    {
        // A fresh device id on each call makes the route [device id, folder name, file] point into
        // this core's own mount of the folder.
        var deviceId = Guid.NewGuid().ToString();
        Helper.coreClient = new TestCore(new Dictionary<string, string> { ["DeviceId"] = deviceId, ["DrivePaths"] = "[\"" + folder + "\"]" }).Client;
        Helper.downloadManager = new Downloads();
        Helper.uiDependencies = new UIDependencies.Dependencies(null, null, null, null, FuncConvert.FromAction<string>(toasts.Add), null, null, null, null, null,
            FSharpList<string>.Empty, null, null, Tuple.Create(0.0, 0.0));
        var (model, cmd) = PreviewState.init(ListModule.OfArray(new[] { deviceId, Path.GetFileName(folder), fileName }));
        var sent = new List<PreviewTypes.Msg>();
        // The lock is needed because dispatch can run on another thread while WaitFor polls the
        // count.
        foreach (var sub in cmd) sub.Invoke(FuncConvert.FromAction<PreviewTypes.Msg>(msg => { lock (sent) sent.Add(msg); }));
        TestCore.WaitFor(() => { lock (sent) return sent.Count > 0; });
        return (model, sent[0]);
    }

    [Fact]
    public void InitLoadsATextFileThroughTheVfs()
    {
        var folder = Directory.CreateTempSubdirectory("preview-").FullName;
        try
        {
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "Shopping list");
            var (model, msg) = Init(folder, "notes.txt", new List<string>());
            Assert.True(model.Loading);
            Assert.Equal("notes.txt", model.FileName);

            var loaded = Assert.IsType<PreviewTypes.Msg.PreviewLoaded>(msg);
            Assert.Equal("text/plain", loaded.Item2.MimeType);
            // The PreviewLoaded message for notes.txt carries "text/plain". Updating with it stops
            // loading, marks the file type as text and keeps raw bytes that decode as UTF-8 back
            // to the file's content.
            var (shown, _) = PreviewState.update<PreviewTypes.Msg>(msg, model);
            Assert.False(shown.Loading);
            Assert.True(shown.FileType.IsText);
            Assert.Equal("Shopping list", System.Text.Encoding.UTF8.GetString(Assert.IsType<PreviewTypes.Preview.Raw>(shown.Preview).Item));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void AMissingFileToastsAndReturnsToFiles()
    {
        var folder = Directory.CreateTempSubdirectory("preview-").FullName;
        try
        {
            var toasts = new List<string>();
            var (model, msg) = Init(folder, "missing.txt", toasts);
            // A file that does not exist makes init's command answer NotFound instead of
            // PreviewLoaded.
            Assert.True(msg.IsNotFound);

            var (after, cmd) = PreviewState.update<PreviewTypes.Msg>(msg, model);
            // NotFound returns the very same model object and toasts "Failed to load file". Its
            // command moves back to the Files root, which the test reads from the router's current
            // URL.
            Assert.Same(model, after);
            Assert.Equal(new[] { "Failed to load file" }, toasts);
            foreach (var sub in cmd) sub.Invoke(FuncConvert.FromAction<PreviewTypes.Msg>(_ => { }));
            Assert.Equal(Urls.Global.Url.NewFiles(FSharpList<string>.Empty), Urls.Global.parseUrl(Feliz.Router.Url.currentUrl()));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
