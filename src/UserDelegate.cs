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

public delegate void UserDelegateFun(UserDelegateTriggle triggle,object[] args);
public delegate void UserDelegateLinkerFun(UserDelegateTriggleLinker triggleLinker, object[] args);

/// <summary>
/// Named by the delegates above.
/// </summary>
public class UserDelegateTriggle
{
}

public class UserDelegateTriggleLinker
{
}
