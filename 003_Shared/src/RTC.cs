/*
 * Holds two immutable WebRTC records exchanged over the bridge: a session description and an ICE
 * server entry. Each keeps its constructor arguments in get-only properties listed in Fields by
 * field index.
 */
using System;
using Microsoft.FSharp.Core;
using Shared;

namespace RTC
{
    /// <summary>
    /// A WebRTC session description as it crosses the bridge: its type ("offer", "answer") and SDP.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RTCSessionDescription : StructuralValue<RTCSessionDescription>
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string type { get; }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string sdp { get; }

        /// <summary>
        /// Both strings are stored as given; nothing checks the type value or parses the SDP.
        /// </summary>
        public RTCSessionDescription(string type, string sdp)
        {
            this.type = type;
            this.sdp = sdp;
        }

        internal override object[] Fields => new object[] { type, sdp };
    }

    /// <summary>
    /// A STUN or TURN server the server hands out for WebRTC.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RTCIceServer : StructuralValue<RTCIceServer>
    {
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string[] urls { get; }

        /// <summary>
        /// username and credential are options, and a server entry may leave either as None.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<string> username { get; }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<string> credential { get; }

        public RTCIceServer(string[] urls, FSharpOption<string> username, FSharpOption<string> credential)
        {
            // The urls array is stored by reference, so later writes to the caller's array show
            // through this record.
            this.urls = urls;
            this.username = username;
            this.credential = credential;
        }

        internal override object[] Fields => new object[] { urls, username, credential };
    }
}
