/*
 * Abstract state tied to a StateManger and a Player owner. Subclasses implement synchronous enter,
 * exit and update steps.
 */
namespace ET
{
public abstract class StateObject
{
    protected StateManger sm;
    protected Player owner;
    public StateObject(StateManger _sm,Player o)
    {
        this.sm = _sm;
        this.owner = o;
    }
    public abstract void EnterState(params object[] args);
    public abstract void ExitState();
    public abstract void UpdateState();

    public Player GetPlayer()
    {
        return owner;
    }
}
}
