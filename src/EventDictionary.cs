/*
 * Maps keys to multicast delegates so handlers can be registered, removed and fired by key, in a
 * parameterless form and in a form passing one value of type T. Registering under an existing key
 * chains the handler with +=, and removing a key's last handler drops the key, so Execute on an
 * unknown or emptied key does nothing. Instances come only from Create, because the constructors
 * are private.
 */
using System;
using System.Collections.Generic;

public class EventDictionary<ID>
{
    private Dictionary<ID, System.Action> mBuffer;

    private EventDictionary()
    {
        mBuffer = new Dictionary<ID, System.Action>();
    }
    static public EventDictionary<ID> Create()
    {
        return new EventDictionary<ID>();
    }

    public void RegistEvent(ID id,System.Action act) {
        // Registering the same handler twice makes it run twice per Execute; each RemoveEvent call
        // strips one copy.
        if (mBuffer.ContainsKey(id)) {
            mBuffer[id] += act;
        }
        else
        {
            mBuffer.Add(id, act);
        }
    }

    public void RemoveEvent(ID id, System.Action act)
    {
        if (mBuffer.ContainsKey(id))
        {
            mBuffer[id] -= act;
            // Delegate subtraction gives null once no handlers remain, and dropping the key keeps
            // Execute's ContainsKey check meaning a handler exists.
            if (mBuffer[id] == null)
            {
                mBuffer.Remove(id);
            }
        }
    }

    public void Execute(ID id) {
        if (mBuffer.ContainsKey(id))
        {
            mBuffer[id].Invoke();
        }
    }
}

public class EventDictionary<ID, T>
{
    private Dictionary<ID, System.Action<T>> mBuffer;

    private EventDictionary()
    {
        mBuffer = new Dictionary<ID, System.Action<T>>();
    }
    static public EventDictionary<ID, T> Create()
    {
        return new EventDictionary<ID, T>();
    }

    public void RegistEvent(ID id, System.Action<T> act) {
        if (mBuffer.ContainsKey(id)) {
            mBuffer[id] += act;
        }
        else
        {
            mBuffer.Add(id, act);
        }
    }

    public void RemoveEvent(ID id, System.Action<T> act)
    {
        if (mBuffer.ContainsKey(id))
        {
            mBuffer[id] -= act;
            if (mBuffer[id] == null)
            {
                mBuffer.Remove(id);
            }
        }
    }

    public void Execute(ID id, T value) {
        if (mBuffer.ContainsKey(id))
        {
            mBuffer[id].Invoke(value);
        }
    }
}
