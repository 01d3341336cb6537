/*
 * Routes interpreted writes of the Component property on ET.ComponentView to a direct call on the
 * host object. Register finds the property setter by its compiled name set_Component with a single
 * object parameter. set_Component_0 then pops the value and the receiver off the interpreter stack
 * and assigns the property.
 */
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    internal class ET_ComponentView_Binding
    {
        public static unsafe void Register (ILRuntime.Runtime.Enviorment.AppDomain app) {
            System.Reflection.BindingFlags flag;
            System.Reflection.MethodBase method;
            System.Type[] args;
            System.Type type;
            flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;
            type = typeof (ET.ComponentView);
            args = new System.Type[] { typeof (System.Object), };
            method = type.GetMethod ("set_Component", flag, (System.Reflection.Binder) null, args, (System.Reflection.ParameterModifier[]) null);
            app.RegisterCLRMethodRedirection (method, set_Component_0);
        }

        /// <summary>
        /// The receiver sits at __esp - 2 and the value at __esp - 1, so the value is read and
        /// freed first. The setter returns nothing, so the method returns __ret, the receiver's old
        /// slot: both slots are dropped and nothing is pushed.
        /// </summary>
        private static unsafe ILRuntime.Runtime.Stack.StackObject* set_Component_0 (ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
            ILRuntime.Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            System.Object @value = (System.Object)typeof(System.Object).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
            ET.ComponentView instance_of_this_method = (ET.ComponentView)typeof(ET.ComponentView).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.Component = value;

            return __ret;
        }
    }
}
