// The other halves of the two DOTween binding classes, which the first commit does not hold: the redirections
// they register. The game runs in CodeMode.Mono and never registers bindings, so these are never called.
using System;
using System.Collections.Generic;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class DG_Tweening_DOTween_Binding
    {
        static StackObject* To_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj) => throw new NotSupportedException();
    }

    unsafe partial class DG_Tweening_ShortcutExtensions46_Binding
    {
        static StackObject* DOText_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj) => throw new NotSupportedException();

        static StackObject* DOFade_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj) => throw new NotSupportedException();

        static StackObject* DOFade_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj) => throw new NotSupportedException();

        static StackObject* DOColor_3(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj) => throw new NotSupportedException();
    }
}
