using UnityEngine;

/// <summary>
/// Base of the service components that implement a TJInterface.
/// </summary>
public class TJComponent : MonoBehaviour
{
}

/// <summary>
/// Base of the static entry points, each handing its calls to the service component on its object.
/// </summary>
public class TJAPI : MonoBehaviour
{
}

/// <summary>
/// Parameter objects of the analytics, game-service and app interfaces.
/// </summary>
public class TJGAParam
{
}

public class TJGSParam
{
}

public class TJAPPParam
{
}
