/*
 * Defines a four-field protocol buffers message for a character record (string Id, int Level,
 * bools Unlock and InTeam), with copying, value equality and binary encoding through
 * Google.Protobuf streams. WriteTo and CalculateSize skip any field holding its default value, and
 * MergeFrom(CodedInputStream) reads fields back by tag, so an all-default record encodes to zero
 * bytes. The static Parser fills a fresh instance from input, and Descriptor is taken from
 * CharacterDataProtobufReflection.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
///角色数据protobuf
/// </summary>
public sealed class CharacterDataProtobuf : pb::IMessage<CharacterDataProtobuf>
{
  /// <summary>
  /// The factory makes an empty message, and MessageParser merges the input into that new instance,
  /// so parsing does not reuse an existing object.
  /// </summary>
  private static readonly pb::MessageParser<CharacterDataProtobuf> _parser = new pb::MessageParser<CharacterDataProtobuf>(() => new CharacterDataProtobuf());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<CharacterDataProtobuf> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 picks the first message type in the reflection class's file descriptor.
    get { return global::CharacterDataProtobufReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CharacterDataProtobuf() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CharacterDataProtobuf(CharacterDataProtobuf other) : this() {
    // Sharing the string reference is harmless because .NET strings are immutable, so changing the
    // copy cannot change the source.
    id_ = other.id_;
    level_ = other.level_;
    unlock_ = other.unlock_;
    inTeam_ = other.inTeam_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CharacterDataProtobuf Clone() {
    return new CharacterDataProtobuf(this);
  }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  /// <summary>
  /// Starts as "" and the setter throws ArgumentNullException on null, which is why the Id.Length
  /// checks below need no null test.
  /// </summary>
  private string id_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Id {
    get { return id_; }
    set {
      id_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "level" field.</summary>
  public const int LevelFieldNumber = 2;
  private int level_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Level {
    get { return level_; }
    set {
      level_ = value;
    }
  }

  /// <summary>Field number for the "unlock" field.</summary>
  public const int UnlockFieldNumber = 3;
  private bool unlock_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Unlock {
    get { return unlock_; }
    set {
      unlock_ = value;
    }
  }

  /// <summary>Field number for the "inTeam" field.</summary>
  public const int InTeamFieldNumber = 4;
  private bool inTeam_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool InTeam {
    get { return inTeam_; }
    set {
      inTeam_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as CharacterDataProtobuf);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(CharacterDataProtobuf other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Id != other.Id) return false;
    if (Level != other.Level) return false;
    if (Unlock != other.Unlock) return false;
    if (InTeam != other.InTeam) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only non-default fields, matching Equals, so equal records hash
    // alike and an all-default record hashes to 1.
    int hash = 1;
    if (Id.Length != 0) hash ^= Id.GetHashCode();
    if (Level != 0) hash ^= Level.GetHashCode();
    if (Unlock != false) hash ^= Unlock.GetHashCode();
    if (InTeam != false) hash ^= InTeam.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Tag 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2 = 10. An empty Id writes
    // nothing.
    if (Id.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(Id);
    }
    if (Level != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Level);
    }
    if (Unlock != false) {
      // Tags 16, 24 and 32 are fields 2, 3 and 4 as varints; a true bool is the single byte 1.
      output.WriteRawTag(24);
      output.WriteBool(Unlock);
    }
    if (InTeam != false) {
      output.WriteRawTag(32);
      output.WriteBool(InTeam);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Id.Length != 0) {
      // Each present field costs a one-byte tag, since field numbers below 16 fit in one byte,
      // plus its payload: Id "abc" adds 1 + (1 length byte + 3) = 5.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Id);
    }
    if (Level != 0) {
      // Level 300 needs a two-byte varint and adds 3; a negative Level is sign-extended to a
      // 10-byte varint and adds 11.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
    }
    if (Unlock != false) {
      size += 1 + 1;
    }
    if (InTeam != false) {
      size += 1 + 1;
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(CharacterDataProtobuf other) {
    if (other == null) {
      return;
    }
    // Only non-default values overwrite, so a merge can set a field but cannot clear it: a source
    // with Level 0 leaves this Level unchanged.
    if (other.Id.Length != 0) {
      Id = other.Id;
    }
    if (other.Level != 0) {
      Level = other.Level;
    }
    if (other.Unlock != false) {
      Unlock = other.Unlock;
    }
    if (other.InTeam != false) {
      InTeam = other.InTeam;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 when the input ends, which ends the loop; a field seen twice keeps the
    // last value read.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Tags this type does not declare are skipped and not kept, so encoding the message
          // again drops them.
          input.SkipLastField();
          break;
        case 10: {
          Id = input.ReadString();
          break;
        }
        case 16: {
          Level = input.ReadInt32();
          break;
        }
        case 24: {
          Unlock = input.ReadBool();
          break;
        }
        case 32: {
          InTeam = input.ReadBool();
          break;
        }
      }
    }
  }

}

#endregion


#endregion Designer generated code
