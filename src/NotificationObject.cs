using System;

public class NotificationObject<T> : IDisposable where T : IComparable {
    public delegate void NotificationAction(T t);
    public event NotificationAction action;

    private T data;

    ~NotificationObject()
    {
        Dispose();
    }

    public T Value
    {
        get
        {
            return data;
        }
        set
        {
            // Listeners fire only when CompareTo reports a change, so assigning an equal value
            // stays silent; the first value of a reference type is always a change.
            if (data == null || data.CompareTo(value) != 0)
            {
                data = value;
                Notice();
            }
        }
    }

    public NotificationObject(T t)
    {
        Value = t;
    }

    public NotificationObject(){}


    private void Notice()
    {
        if (action != null) action(data);
    }

    /// <summary>
    /// Drops every subscriber. The finalizer calls this too.
    /// </summary>
    public void Dispose()
    {
        action = null;
    }
}
