/// <summary>
/// Events that pass their sender with its own type, followed by up to two typed arguments.
/// </summary>
public delegate void TypedEventHandler<TSender>(TSender sender);

public delegate void TypedEventHandler<TSender, TArg>(TSender sender, TArg arg);

public delegate void TypedEventHandler<TSender, TArg1, TArg2>(TSender sender, TArg1 arg1, TArg2 arg2);
