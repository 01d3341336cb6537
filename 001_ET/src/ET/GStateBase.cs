/*
 * Abstract state with an integer id and a reference to its machine. Subclasses implement
 * asynchronous enter, stay and exit steps that take variable arguments.
 */
using ET;
using UnityEngine.UI;

namespace ET
{
    public abstract class GStateBase
    {
        public int id;
        public GStateMachine machice;

        public abstract ETTask OnEnter(params System.Object[] args);

        public abstract ETTask OnStay(params System.Object[] args);

        public abstract ETTask OnExit(params System.Object[] args);

        public GStateBase(int id)
        {
            this.id = id;
        }
    }
}
