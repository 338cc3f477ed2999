
/// <summary>
/// Callback signatures for a decoded protobuf message, a bare notification, and a text result.
/// </summary>
public delegate void OnMessage(ProtoBuf.IExtensible message);

public delegate void OnReceiveMessage();

public delegate void WWWFormCallback(string text);
