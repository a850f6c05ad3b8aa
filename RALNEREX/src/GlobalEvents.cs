/// <summary>
/// Event delegate that carries only the sender.
/// </summary>
public delegate void BasicEventHandler(object sender);
