/*
 * State base that also keeps a typed owner, supplied together with its id.
 */
using ET;

namespace ET
{
    public abstract class GStateTemplate<T> : GStateBase
    {
        public T owner;

        public GStateTemplate(int id, T t) : base(id)
        {
            this.owner = t;
        }
    }
}
