/*
 * Checks small behaviours of shared types: URL-safe Base64 and its refusal of bad input,
 * structural equality, hashing and ordering of DeviceRegistration, and the text form of a Device.
 */
using System;
using Microsoft.FSharp.Core;
using Shared;
using Xunit;

public class SharedTests
{
    [Fact]
    public void UriBase64RoundTripsAndRefusesWhatIsNotBase64()
    {
        var bytes = new byte[] { 0xfb, 0xff, 0x3e, 0x00, 0x7f };
        string text = Security.ToURIBase64(bytes);
        // The encoded text carries none of '+', '/' or '=', yet decodes back to the same bytes.
        Assert.DoesNotContain('+', text);
        Assert.DoesNotContain('/', text);
        Assert.DoesNotContain('=', text);
        Assert.Equal(bytes, Security.FromURIBase64(text).Value);
        // Input that is not Base64 gives null, which is F#'s None.
        Assert.Null(Security.FromURIBase64("not base64!"));
    }

    [Fact]
    public void DeviceRegistrationHasStructuralEqualityAndOrdering()
    {
        DeviceRegistration Make(string info) => new DeviceRegistration("key", FSharpOption<string>.None, DeviceType.Linux, info, "name", "1.0");
        Assert.Equal(Make("a"), Make("a"));
        Assert.Equal(Make("a").GetHashCode(), Make("a").GetHashCode());
        Assert.NotEqual(Make("a"), Make("b"));
        // Two registrations that differ only in one field are ordered by that field.
        Assert.True(Make("a").CompareTo(Make("b")) < 0);
        Assert.True(Make("b").CompareTo(Make("a")) > 0);
    }

    [Fact]
    public void DevicePrintsItsFields()
    {
        var id = Guid.NewGuid();
        string text = new Device("laptop", id, "pub", DeviceType.Mac, true).ToString();
        Assert.Contains("laptop", text);
        Assert.Contains(id.ToString(), text);
        Assert.Contains("Mac", text);
    }
}
