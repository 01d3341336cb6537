/*
 * Lets ILRuntime-interpreted code read and write the uint playTimes field of
 * DragonBones.AnimationData. Register looks up the field once and gives the app domain two pairs
 * of delegates. One pair is a boxed get and set working on object values. The other pair copies
 * and assigns the value directly through the interpreter's StackObject slots.
 */
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    internal class DragonBones_AnimationData_Binding
    {
        public static unsafe void Register(global::ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly excludes inherited members, so GetField finds playTimes only if
            // AnimationData itself declares it.
            global::System.Reflection.BindingFlags flag = global::System.Reflection.BindingFlags.Public |
                                                          global::System.Reflection.BindingFlags.Static |
                                                          global::System.Reflection.BindingFlags.Instance |
                                                          global::System.Reflection.BindingFlags.DeclaredOnly;

            var playTimesField0 = typeof(global::DragonBones.AnimationData).GetField("playTimes", flag);
            app.RegisterCLRFieldGetter(playTimesField0, get_playTimes_0);
            app.RegisterCLRFieldSetter(playTimesField0, set_playTimes_0);
            app.RegisterCLRFieldBinding(playTimesField0, CopyToStack_playTimes_0, AssignFromStack_playTimes_0);
        }


        private static object get_playTimes_0(ref object o)
        {
            return ((global::DragonBones.AnimationData)o).playTimes;
        }

        private static unsafe StackObject* CopyToStack_playTimes_0(ref object o,
            global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* __ret,
            global::System.Collections.Generic.IList<object> __mStack)
        {
            var result_of_this_method = ((global::DragonBones.AnimationData)o).playTimes;
            __ret->ObjectType = global::ILRuntime.Runtime.Stack.ObjectTypes.Integer;
            // The uint goes into the int Value slot bit for bit; unchecked keeps 4294967295 from
            // throwing, storing it as -1, which the (uint) cast in AssignFromStack turns back.
            __ret->Value = unchecked((int)result_of_this_method);
            // Returns the slot after the written one, marking one value pushed.
            return __ret + 1;
        }

        /// <summary>
        /// v must be a boxed uint; unboxing a boxed int here throws InvalidCastException.
        /// </summary>
        private static void set_playTimes_0(ref object o, object v)
        {
            ((global::DragonBones.AnimationData)o).playTimes = (System.UInt32)v;
        }

        private static unsafe StackObject* AssignFromStack_playTimes_0(ref object o,
            global::ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* ptr_of_this_method,
            global::System.Collections.Generic.IList<object> __mStack)
        {
            global::ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @playTimes = (uint)ptr_of_this_method->Value;
            ((global::DragonBones.AnimationData)o).playTimes = @playTimes;
            // Returns the same pointer, since reading the value does not advance it.
            return ptr_of_this_method;
        }
    }
}
