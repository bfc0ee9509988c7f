/*
 * Runs an owner's per-state methods, found by name through reflection: SetState calls End_ of the
 * old state and then Begin_ of the new one, and Update calls Update_ of the current state. A
 * method the owner lacks is skipped, and before the first SetState nothing is ended or updated.
 */
using System.Reflection;

public class StateMachine<T>
{
    object owner;
    bool started;

    public StateMachine(object owner)
    {
        this.owner = owner;
    }

    public T currentState { get; private set; }

    public void SetState(T next)
    {
        if (started)
        {
            Call("End_" + currentState);
        }
        started = true;
        // The state changes before Begin_ runs, so Begin_ already sees the new state.
        currentState = next;
        Call("Begin_" + next);
    }

    public void Update()
    {
        if (started)
        {
            Call("Update_" + currentState);
        }
    }

    void Call(string method)
    {
        owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(owner, null);
    }
}
