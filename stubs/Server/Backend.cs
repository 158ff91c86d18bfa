using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Shared;

namespace Server {
  public sealed class Seed {
    public List<SeedUser> Users { get; set; } = new List<SeedUser>();
    public List<SeedInvite> Invites { get; set; } = new List<SeedInvite>();

    public static Seed load(string path) => JsonSerializer.Deserialize<Seed>(File.ReadAllText(path));
  }

  public sealed class SeedUser {
    public Guid Id { get; set; }
    public string Email { get; set; }
    public string DisplayName { get; set; }
    public string Password { get; set; }
    public long Permissions { get; set; }
  }

  public sealed class SeedInvite {
    public Guid BetaKey { get; set; }
    public string Name { get; set; }
    public string Email { get; set; }
  }

  /// <summary>
  /// The server's in-memory state and the IDefaultApi functions it serves. Each public method is
  /// named and typed as the IDefaultApi field it answers (argument → result), so Program can call it
  /// by the field name. A bad token throws UnauthorizedAccessException, which Program answers with 401.
  /// </summary>
  public sealed class Backend {
    sealed class Session {
      public Guid UserId;
      public Guid DeviceId;
    }

    sealed class DeviceEntry {
      public Guid UserId;
      public Guid DeviceId;
      public string PublicKey;
      public string Name;
      public DeviceType DeviceType;
      public bool Enabled;
    }

    sealed class Share {
      public Guid OwnerId;
      public Guid DeviceId;
      public string Name;
      public EntryMetadata Metadata;
      public List<ShareMember> Members = new List<ShareMember>();
    }

    readonly object sync = new object();
    readonly List<SeedUser> users;
    readonly Dictionary<Guid, SeedInvite> invites;
    readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
    readonly Dictionary<Guid, DeviceEntry> devices = new Dictionary<Guid, DeviceEntry>();
    readonly Dictionary<Guid, Share> shares = new Dictionary<Guid, Share>();
    readonly Dictionary<string, Guid> resetTokens = new Dictionary<string, Guid>();
    public readonly List<Tuple<FSharpOption<Guid>, EventType>> Events = new List<Tuple<FSharpOption<Guid>, EventType>>();

    public Backend(Seed seed) {
      users = seed.Users;
      invites = seed.Invites.ToDictionary(invite => invite.BetaKey);
    }

    static string newToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(32));

    static bool passwordMatches(SeedUser user, string password) =>
      CryptographicOperations.FixedTimeEquals(SHA256.HashData(Encoding.UTF8.GetBytes(user.Password)), SHA256.HashData(Encoding.UTF8.GetBytes(password ?? "")));

    SeedUser userByEmail(string email) => users.FirstOrDefault(user => string.Equals(user.Email, email, StringComparison.OrdinalIgnoreCase));

    SeedUser userById(Guid id) => users.First(user => user.Id == id);

    Session session(string token) =>
      token != null && sessions.TryGetValue(token, out Session found) ? found : throw new UnauthorizedAccessException("unknown token");

    static Member member(SeedUser user) => new Member(user.Id, user.DisplayName, MemberType.NewUser(user.Email, user.DisplayName));

    Device device(DeviceEntry entry) =>
      new Device(entry.Name, entry.DeviceId, entry.PublicKey, entry.DeviceType, entry.Enabled && sessions.Values.Any(open => open.DeviceId == entry.DeviceId));

    bool canManage(Share share, Session caller) =>
      share.OwnerId == caller.UserId || share.Members.Any(shareMember => isCaller(shareMember.Member, caller) && (shareMember.Permissions & Security.PermissionsModule.Share) != 0);

    static bool isCaller(Member shareMember, Session caller) => shareMember.Id == caller.UserId || shareMember.Id == caller.DeviceId;

    static FSharpList<T> list<T>(IEnumerable<T> items) => ListModule.OfSeq(items);

    static FSharpMap<TKey, TValue> map<TKey, TValue>(IEnumerable<Tuple<TKey, TValue>> pairs) => MapModule.OfSeq(pairs);

    public FSharpResult<TokenResult, FSharpList<LoginError>> Login(Tuple<LoginModel, DeviceRegistration> arg) {
      lock (sync) {
        SeedUser user = userByEmail(arg.Item1.Username);
        if (user == null || !passwordMatches(user, arg.Item1.Password)) {
          return FSharpResult<TokenResult, FSharpList<LoginError>>.NewError(list(new[] { LoginError.UsernameOrPasswordIncorrect }));
        }
        DeviceRegistration registration = arg.Item2;
        DeviceEntry entry = devices.Values.FirstOrDefault(known => known.UserId == user.Id && known.PublicKey == registration.PubKey)
          ?? new DeviceEntry { UserId = user.Id, DeviceId = Guid.NewGuid(), PublicKey = registration.PubKey };
        entry.Name = registration.DeviceName;
        entry.DeviceType = registration.DeviceType;
        entry.Enabled = true;
        devices[entry.DeviceId] = entry;
        string token = newToken();
        sessions[token] = new Session { UserId = user.Id, DeviceId = entry.DeviceId };
        FSharpMap<Guid, FSharpMap<Guid, ShareMember>> sharingWith = map(shares.Where(share => share.Value.OwnerId == user.Id)
          .Select(share => Tuple.Create(share.Key, map(share.Value.Members.Select(shareMember => Tuple.Create(shareMember.Member.Id, shareMember))))));
        return FSharpResult<TokenResult, FSharpList<LoginError>>.NewOk(new TokenResult(token, sharingWith, entry.DeviceId, entry.Enabled, user.Permissions, false, 0));
      }
    }

    /// <summary>Opens an account for an e-mail that has none; gives the new user's id.</summary>
    public string Register(RegisterModel model) {
      lock (sync) {
        if (string.IsNullOrEmpty(model.Email) || string.IsNullOrEmpty(model.Password) || userByEmail(model.Email) != null) {
          throw new ArgumentException("that e-mail cannot be registered");
        }
        SeedUser user = new SeedUser { Id = Guid.NewGuid(), Email = model.Email, DisplayName = model.Name, Password = model.Password };
        users.Add(user);
        return user.Id.ToString();
      }
    }

    public bool SetDeviceName(Tuple<string, Guid, string> arg) {
      lock (sync) {
        Session caller = session(arg.Item1);
        if (!devices.TryGetValue(arg.Item2, out DeviceEntry entry) || entry.UserId != caller.UserId) {
          return false;
        }
        entry.Name = arg.Item3;
        return true;
      }
    }

    public bool SetDeviceEnabled(Tuple<string, Guid, bool> arg) {
      lock (sync) {
        Session caller = session(arg.Item1);
        if (!devices.TryGetValue(arg.Item2, out DeviceEntry entry) || entry.UserId != caller.UserId) {
          return false;
        }
        entry.Enabled = arg.Item3;
        return true;
      }
    }

    /// <summary>(token, current password, new password, user): another user's password needs the ManageUsers bit.</summary>
    public bool ChangePasswordForUser(Tuple<string, string, string, FSharpOption<Guid>> arg) {
      lock (sync) {
        SeedUser caller = userById(session(arg.Item1).UserId);
        SeedUser target = arg.Item4 == null ? caller : users.FirstOrDefault(user => user.Id == arg.Item4.Value);
        if (target == null || !passwordMatches(caller, arg.Item2) || string.IsNullOrEmpty(arg.Item3)
            || (target != caller && (caller.Permissions & Security.UserPermissionsModule.ManageUsers) == 0)) {
          return false;
        }
        target.Password = arg.Item3;
        return true;
      }
    }

    /// <summary>Makes a reset token for a known e-mail and "sends" it by printing; answers alike for unknown ones.</summary>
    public Unit ForgotPassword(string email) {
      lock (sync) {
        SeedUser user = userByEmail(email);
        if (user != null) {
          string token = newToken();
          resetTokens[token] = user.Id;
          Console.WriteLine("password reset mail to " + user.Email + ": reset token " + token);
        }
        return null;
      }
    }

    public FSharpOption<Tuple<string, string>> GetBetaKeyNameEmail(Guid betaKey) {
      lock (sync) {
        return invites.TryGetValue(betaKey, out SeedInvite invite) ? FSharpOption<Tuple<string, string>>.Some(Tuple.Create(invite.Name, invite.Email)) : null;
      }
    }

    public Unit Event(Tuple<FSharpOption<string>, EventType> arg) {
      lock (sync) {
        FSharpOption<Guid> userId = arg.Item1 == null ? null : FSharpOption<Guid>.Some(session(arg.Item1.Value).UserId);
        Events.Add(Tuple.Create(userId, arg.Item2));
        Console.WriteLine("event from " + (userId == null ? "anonymous" : userId.Value.ToString()) + ": " + WelsaRen.ApiClient.encode(typeof(EventType), arg.Item2));
        return null;
      }
    }

    /// <summary>(token, user or the caller, device ids or all) → that user's devices.</summary>
    public FSharpMap<Guid, Device> GetDevicesForUser(Tuple<string, FSharpOption<Guid>, FSharpList<Guid>> arg) {
      lock (sync) {
        Session caller = session(arg.Item1);
        Guid userId = arg.Item2 == null ? caller.UserId : arg.Item2.Value;
        return map(devices.Values.Where(entry => entry.UserId == userId && (arg.Item3.IsEmpty || arg.Item3.Contains(entry.DeviceId)))
          .Select(entry => Tuple.Create(entry.DeviceId, device(entry))));
      }
    }

    /// <summary>Shares that other users granted to the caller, grouped by the owner's device id.</summary>
    public FSharpMap<Guid, FSharpList<SharedWithMe>> GetSharedWithMe(string token) {
      lock (sync) {
        Session caller = session(token);
        return map(shares.Where(share => share.Value.OwnerId != caller.UserId)
          .SelectMany(share => share.Value.Members.Where(shareMember => isCaller(shareMember.Member, caller))
            .Select(shareMember => new SharedWithMe(share.Value.Name, share.Key, shareMember.Permissions, device(devices[share.Value.DeviceId]), share.Value.Metadata)))
          .GroupBy(shared => shared.Device.DeviceId)
          .Select(group => Tuple.Create(group.Key, list(group))));
      }
    }

    public FSharpList<Member> Search(Tuple<string, string> arg) {
      lock (sync) {
        session(arg.Item1);
        string query = arg.Item2?.Trim() ?? "";
        return list(query.Length == 0 ? Enumerable.Empty<Member>() : users
          .Where(user => user.DisplayName.Contains(query, StringComparison.OrdinalIgnoreCase) || user.Email.Contains(query, StringComparison.OrdinalIgnoreCase))
          .Select(member));
      }
    }

    /// <summary>(token, name, what is shared, the caller's device holding it) → (share id, [owner with FullControl]).</summary>
    public Tuple<Guid, FSharpList<ShareMember>> CreateShare(Tuple<string, string, EntryMetadata, Guid> arg) {
      lock (sync) {
        Session caller = session(arg.Item1);
        if (!devices.TryGetValue(arg.Item4, out DeviceEntry entry) || entry.UserId != caller.UserId) {
          throw new ArgumentException("the device is not the caller's");
        }
        Share share = new Share { OwnerId = caller.UserId, DeviceId = arg.Item4, Name = arg.Item2, Metadata = arg.Item3 };
        share.Members.Add(new ShareMember(member(userById(caller.UserId)), Security.PermissionsModule.FullControl));
        Guid shareId = Guid.NewGuid();
        shares[shareId] = share;
        return Tuple.Create(shareId, list(share.Members));
      }
    }

    public Tuple<string, FSharpList<ShareMember>> GetShare(Tuple<string, Guid> arg) {
      lock (sync) {
        Session caller = session(arg.Item1);
        if (!shares.TryGetValue(arg.Item2, out Share share) || (share.OwnerId != caller.UserId && !share.Members.Any(shareMember => isCaller(shareMember.Member, caller)))) {
          throw new ArgumentException("no such share for the caller");
        }
        return Tuple.Create(share.Name, list(share.Members));
      }
    }

    public bool AddOrUpdateShareMember(Tuple<string, Guid, ShareMember> arg) {
      lock (sync) {
        Session caller = session(arg.Item1);
        if (!shares.TryGetValue(arg.Item2, out Share share) || !canManage(share, caller)) {
          return false;
        }
        int index = share.Members.FindIndex(shareMember => shareMember.Member.Id == arg.Item3.Member.Id);
        if (index < 0) {
          share.Members.Add(arg.Item3);
        } else {
          share.Members[index] = arg.Item3;
        }
        return true;
      }
    }

    /// <summary>Removes a member (not the owner); the owner, a member with the Share bit, or the member itself may.</summary>
    public bool RemoveFromShare(Tuple<string, Guid, Guid> arg) {
      lock (sync) {
        Session caller = session(arg.Item1);
        if (!shares.TryGetValue(arg.Item2, out Share share) || arg.Item3 == share.OwnerId
            || !(canManage(share, caller) || arg.Item3 == caller.UserId || arg.Item3 == caller.DeviceId)) {
          return false;
        }
        return share.Members.RemoveAll(shareMember => shareMember.Member.Id == arg.Item3) > 0;
      }
    }
  }
}
