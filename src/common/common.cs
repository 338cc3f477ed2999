/*
 * Holds protobuf-net messages and an enum shared with other namespaces. gherohp carries a herotype
 * with its hp and energy, and eventfactornoti carries an eventfactor with an opt value. errorcode
 * names success as 0, the value every errorcode field here defaults to.
 */
namespace common
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"gherohp")]
  public class gherohp : global::ProtoBuf.IExtensible
  {
    private int _herotype;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"herotype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int herotype
    {
      get { return _herotype; }
      set { _herotype = value; }
    }
    /// <summary>
    /// hp and energy are plain ints; a 0 is left out on the wire and reads back as 0, so a zero
    /// costs no bytes.
    /// </summary>
    private int _hp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hp
    {
      get { return _hp; }
      set { _hp = value; }
    }
    private int _energy;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int energy
    {
      get { return _energy; }
      set { _energy = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"eventfactornoti")]
  public class eventfactornoti : global::ProtoBuf.IExtensible
  {
    private int _eventfactor;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"eventfactor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int eventfactor
    {
      get { return _eventfactor; }
      set { _eventfactor = value; }
    }
    private int _opt;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"opt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opt
    {
      get { return _opt; }
      set { _opt = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Only EC_Success is named; other codes arrive as plain ints, and casting them to this enum
  /// still succeeds because C# enums accept any int.
  /// </summary>
  public enum errorcode
  {
    EC_Success = 0,
  }
}
