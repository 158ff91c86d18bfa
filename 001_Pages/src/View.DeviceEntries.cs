/*
 * Builds the three device-related sidebar entries: This Device, My Devices and Shared. Each entry
 * links to a Files URL whose only path segment is an id. An entry is marked active when the
 * current Files or Preview URL starts with that same id. The three one-widget contents are then
 * joined into one content, in sidebar order.
 */
using System;
using Fabulous;
using Fabulous.Eto;
using Fabulous.StackAllocatedCollections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Eto.Forms;
using Eto.Drawing;

public static partial class View {
    internal static Content<Types.Msg> deviceEntries(Types.Model model, Unit unitVar) {
        // The local device id, as a string, is compared against the first URL path segment, so the
        // login token must already hold a value.
        var deviceId = Helper.coreClient.Model.LoginToken.Value.DeviceId.ToString();
        // Unlike the other entries, an empty path also counts as this device, so the bare Files or
        // Preview URL highlights This Device. For example, Files [] gives true, and Files
        // [deviceId; "docs"] gives true.
        var thisDevice =
            (model.CurrentUrl is Urls.Global.Url.Files thisDeviceFiles
                && (thisDeviceFiles._path.Length == 0 || string.Equals(thisDeviceFiles._path[0], deviceId)))
            || (model.CurrentUrl is Urls.Global.Url.Preview thisDevicePreview
                && (thisDevicePreview._path.Length == 0 || string.Equals(thisDevicePreview._path[0], deviceId)));
        var deviceIcon = Shared.Icon.NewDevice(Helper.coreClient.Model.Dependencies.DeviceType);
        var thisDeviceItem = new Content<Types.Msg>(MutStackArray1.T<Widget>.NewOne(
            sidebarEntry(deviceIcon, "This Device", Urls.Global.Url.NewFiles(FSharpList<string>.Cons(deviceId, FSharpList<string>.Empty)), thisDevice).Compile()));

        // The leading character is dropped to leave the bare segment. The Length > 0 check below
        // must come before reading _path[0].
        var myDevicesId = ("/8ddcca43-3362-48cb-b076-bdd604e05722").Substring(1);
        var myDevices =
            (model.CurrentUrl is Urls.Global.Url.Files myDevicesFiles
                && myDevicesFiles._path.Length > 0 && string.Equals(myDevicesFiles._path[0], myDevicesId))
            || (model.CurrentUrl is Urls.Global.Url.Preview myDevicesPreview
                && myDevicesPreview._path.Length > 0 && string.Equals(myDevicesPreview._path[0], myDevicesId));
        var myDevicesItem = new Content<Types.Msg>(MutStackArray1.T<Widget>.NewOne(
            sidebarEntry(Shared.Icon.Devices, "My Devices", Urls.Global.Url.NewFiles(FSharpList<string>.Cons(myDevicesId, FSharpList<string>.Empty)), myDevices).Compile()));

        var sharedId = ("/e6a7bfe6-74ce-4d55-9811-1286e53230f3").Substring(1);
        var shared =
            (model.CurrentUrl is Urls.Global.Url.Files sharedFiles
                && sharedFiles._path.Length > 0 && string.Equals(sharedFiles._path[0], sharedId))
            || (model.CurrentUrl is Urls.Global.Url.Preview sharedPreview
                && sharedPreview._path.Length > 0 && string.Equals(sharedPreview._path[0], sharedId));
        var sharedItem = new Content<Types.Msg>(MutStackArray1.T<Widget>.NewOne(
            sidebarEntry(Shared.Icon.Group, "Shared", Urls.Global.Url.NewFiles(FSharpList<string>.Cons(sharedId, FSharpList<string>.Empty)), shared).Compile()));

        // combineMut takes its first array by ref. My Devices and Shared are joined first, then
        // This Device is put in front, giving the order This Device, My Devices, Shared.
        var widgets = myDevicesItem.Widgets;
        var rest = new Content<Types.Msg>(MutStackArray1.combineMut<Widget>(ref widgets, sharedItem.Widgets));
        widgets = thisDeviceItem.Widgets;
        var subListView = new Content<Types.Msg>(MutStackArray1.combineMut<Widget>(ref widgets, rest.Widgets));
        return subListView;
    }
}
