// Stand-in for the ILRuntime interpreter API that the generated binding files call: compile-only (the game runs in CodeMode.Mono and never registers bindings).
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.CLR.Method
{
    public class CLRMethod
    {
    }
}

namespace ILRuntime.CLR.Utils
{
    public static class Extensions
    {
        /// <summary>
        /// Returns obj unchanged, while ILRuntime's version converts an interpreter value to the
        /// CLR type pt.
        /// </summary>
        public static object CheckCLRTypes(this Type pt, object obj) => obj;
    }
}

namespace ILRuntime.Runtime.Stack
{
    public enum ObjectTypes
    {
        Integer,
    }

    public struct StackObject
    {
        public ObjectTypes ObjectType;
        public int Value;

        public static unsafe object ToObject(StackObject* esp, Enviorment.AppDomain appdomain, IList<object> mStack) => throw new NotSupportedException();
    }
}

namespace ILRuntime.Runtime.Intepreter
{
    public unsafe class ILIntepreter
    {
        public Enviorment.AppDomain AppDomain { get; }

        public static StackObject* Minus(StackObject* a, int b) => a - b;

        public static StackObject* PushObject(StackObject* esp, IList<object> mStack, object obj, bool isBox = false) => throw new NotSupportedException();

        /// <summary>
        /// Does nothing here, while ILRuntime's Free clears what the stack slot at esp holds.
        /// </summary>
        public void Free(StackObject* esp)
        {
        }
    }
}

namespace ILRuntime.Runtime.Enviorment
{
    public unsafe delegate StackObject* CLRRedirectionDelegate(ILIntepreter intp, StackObject* esp, IList<object> mStack, CLRMethod method, bool isNewObj);
    public delegate object CLRFieldGetterDelegate(ref object target);
    public delegate void CLRFieldSetterDelegate(ref object target, object value);
    public unsafe delegate StackObject* CLRFieldBindingDelegate(ref object target, ILIntepreter intp, StackObject* esp, IList<object> mStack);

    public class AppDomain
    {
        public void RegisterCLRMethodRedirection(MethodBase mi, CLRRedirectionDelegate func) => throw new NotSupportedException();

        public void RegisterCLRFieldGetter(FieldInfo f, CLRFieldGetterDelegate getter) => throw new NotSupportedException();

        public void RegisterCLRFieldSetter(FieldInfo f, CLRFieldSetterDelegate setter) => throw new NotSupportedException();

        public void RegisterCLRFieldBinding(FieldInfo f, CLRFieldBindingDelegate copyToStack, CLRFieldBindingDelegate assignFromStack) => throw new NotSupportedException();
    }
}
