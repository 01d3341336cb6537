/*
 * Holds states keyed by StateType, makes one of them current and forwards update calls to it.
 */
using System.Collections.Generic;

namespace ET
{
public class StateManger
{
    private Dictionary<StateType, StateObject> Dic = new Dictionary<StateType, StateObject>();
    private StateObject currentstate;

    public void Registered(StateType statename, StateObject state)
    {
        // Registering a type that is already present keeps the first state and drops the new one.
        if (!Dic.ContainsKey(statename))
        {
            Dic.Add(statename, state);
        }
        return;
    }

    public void SetDefault(StateType statename, params object[] args)
    {
        if (Dic.ContainsKey(statename))
        {
            // An unregistered type leaves the current state unchanged. The previous state gets no
            // ExitState call here.
            currentstate = Dic[statename]; 
            currentstate.EnterState(args);
        }
        return;
    }

    public void UpdateState()
    {
        if(currentstate != null)
        {
            currentstate.UpdateState();
        }
    }
}
}
