using System;
using System.Collections.Generic;

/// <summary>
/// 回调列表: the listeners of one change, called in the order they were appended.
/// </summary>
public class UserDelegate
{
    List<Action<object[]>> calls = new List<Action<object[]>>();

    public void AppendCalls(Action<object[]> call)
    {
        calls.Add(call);
    }

    public void RemoveCalls(Action<object[]> call)
    {
        calls.Remove(call);
    }

    public void ExecuteCalls(params object[] args)
    {
        foreach (var call in calls.ToArray())
        {
            call(args);
        }
    }
}

/// <summary>
/// Named by the delegates in TokenManager.2.cs.
/// </summary>
public class UserDelegateTriggle
{
}

public class UserDelegateTriggleLinker
{
}
