/// <summary>
/// Event delegate that passes a sender and an untyped argument array.
/// </summary>
public delegate void ArgsEventHandler(object sender, object[] args);
