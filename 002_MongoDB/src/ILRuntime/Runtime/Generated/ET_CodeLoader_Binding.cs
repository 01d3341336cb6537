/*
 * Connects interpreted script code to the host-side ET.CodeLoader type through ILRuntime's CLR
 * binding, so the script can call into it and read its fields without reflection-based invocation.
 * Register looks up one parameterless instance method and twelve public fields. It hands each of
 * them to the AppDomain together with static delegates defined further down. The method
 * redirection takes the receiver off the interpreter stack, calls GetTypes directly and pushes the
 * result into the slot the receiver occupied. Each field gets a boxed getter and setter that take
 * the owner as object, plus a stack pair that pushes the value or reads a new one from a stack
 * slot.
 */
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Holds only static members. The numeric suffix on each accessor follows the field's position
    /// in Register (Instance is 0, OnEnable is 11), and that suffix is what ties each group of four
    /// accessors to its field.
    /// </summary>
    internal class ET_CodeLoader_Binding
    {
        /// <summary>
        /// Every lookup below uses the same flag set and the same type, and each registration is
        /// keyed by the MethodInfo or FieldInfo fetched just before it.
        /// </summary>
        public static unsafe void Register (ILRuntime.Runtime.Enviorment.AppDomain app) {
            System.Reflection.BindingFlags flag;
            System.Reflection.MethodBase method;
            System.Reflection.FieldInfo field;
            System.Type[] args;
            System.Type type;
            // Public|Instance|Static lets one flag set find both the static Instance field and the
            // instance fields and method. DeclaredOnly limits the search to members declared on
            // ET.CodeLoader itself, so a member inherited from a base class, or one made
            // non-public, would not be found.
            flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;
            type = typeof (ET.CodeLoader);
            // An empty argument array selects the overload of GetTypes that takes no parameters;
            // an overload with parameters would not match this lookup.
            args = new System.Type[] {};
            method = type.GetMethod ("GetTypes", flag, (System.Reflection.Binder) null, args, (System.Reflection.ParameterModifier[]) null);
            // Calls that interpreted code makes to CodeLoader.GetTypes are routed to GetTypes_0,
            // which works directly on raw interpreter stack slots.
            app.RegisterCLRMethodRedirection (method, GetTypes_0);
            // The single field local is reused for every field. Each GetField must stay ahead of
            // its three registrations, or the accessors would be attached to the previously
            // fetched field.
            field = type.GetField ("Instance", flag);
            // The getter and setter pair works on boxed values with the owner passed as object,
            // while the binding pair registered next works directly on interpreter stack slots;
            // both pairs are needed for each field.
            app.RegisterCLRFieldGetter (field, get_Instance_0);
            app.RegisterCLRFieldSetter (field, set_Instance_0);
            app.RegisterCLRFieldBinding (field, CopyToStack_Instance_0, AssignFromStack_Instance_0);
            // Update and every field after it are instance fields, so their accessors cast the
            // owner argument to ET.CodeLoader. Instance, registered above, is static and ignores
            // the owner.
            field = type.GetField ("Update", flag);
            app.RegisterCLRFieldGetter (field, get_Update_1);
            app.RegisterCLRFieldSetter (field, set_Update_1);
            app.RegisterCLRFieldBinding (field, CopyToStack_Update_1, AssignFromStack_Update_1);
            field = type.GetField ("LateUpdate", flag);
            app.RegisterCLRFieldGetter (field, get_LateUpdate_2);
            app.RegisterCLRFieldSetter (field, set_LateUpdate_2);
            app.RegisterCLRFieldBinding (field, CopyToStack_LateUpdate_2, AssignFromStack_LateUpdate_2);
            field = type.GetField ("ApplicationQuit", flag);
            app.RegisterCLRFieldGetter (field, get_ApplicationQuit_3);
            app.RegisterCLRFieldSetter (field, set_ApplicationQuit_3);
            app.RegisterCLRFieldBinding (field, CopyToStack_ApplicationQuit_3, AssignFromStack_ApplicationQuit_3);
            // ApplicationPause is the only field here typed Action<bool>, unlike the parameterless
            // Action fields before it, so its setters cast to that delegate type instead.
            field = type.GetField ("ApplicationPause", flag);
            app.RegisterCLRFieldGetter (field, get_ApplicationPause_4);
            app.RegisterCLRFieldSetter (field, set_ApplicationPause_4);
            app.RegisterCLRFieldBinding (field, CopyToStack_ApplicationPause_4, AssignFromStack_ApplicationPause_4);
            // Three collision fields take UnityEngine.Collision and the three 2D ones after them
            // take UnityEngine.Collision2D. The casts in each setter must match the declared field
            // type, or assignment throws InvalidCastException.
            field = type.GetField ("OnCollisionEnter", flag);
            app.RegisterCLRFieldGetter (field, get_OnCollisionEnter_5);
            app.RegisterCLRFieldSetter (field, set_OnCollisionEnter_5);
            app.RegisterCLRFieldBinding (field, CopyToStack_OnCollisionEnter_5, AssignFromStack_OnCollisionEnter_5);
            field = type.GetField ("OnCollisionExit", flag);
            app.RegisterCLRFieldGetter (field, get_OnCollisionExit_6);
            app.RegisterCLRFieldSetter (field, set_OnCollisionExit_6);
            app.RegisterCLRFieldBinding (field, CopyToStack_OnCollisionExit_6, AssignFromStack_OnCollisionExit_6);
            field = type.GetField ("OnCollisionStay", flag);
            app.RegisterCLRFieldGetter (field, get_OnCollisionStay_7);
            app.RegisterCLRFieldSetter (field, set_OnCollisionStay_7);
            app.RegisterCLRFieldBinding (field, CopyToStack_OnCollisionStay_7, AssignFromStack_OnCollisionStay_7);
            field = type.GetField ("OnCollisionEnter2D", flag);
            app.RegisterCLRFieldGetter (field, get_OnCollisionEnter2D_8);
            app.RegisterCLRFieldSetter (field, set_OnCollisionEnter2D_8);
            app.RegisterCLRFieldBinding (field, CopyToStack_OnCollisionEnter2D_8, AssignFromStack_OnCollisionEnter2D_8);
            field = type.GetField ("OnCollisionExit2D", flag);
            app.RegisterCLRFieldGetter (field, get_OnCollisionExit2D_9);
            app.RegisterCLRFieldSetter (field, set_OnCollisionExit2D_9);
            app.RegisterCLRFieldBinding (field, CopyToStack_OnCollisionExit2D_9, AssignFromStack_OnCollisionExit2D_9);
            field = type.GetField ("OnCollisionStay2D", flag);
            app.RegisterCLRFieldGetter (field, get_OnCollisionStay2D_10);
            app.RegisterCLRFieldSetter (field, set_OnCollisionStay2D_10);
            app.RegisterCLRFieldBinding (field, CopyToStack_OnCollisionStay2D_10, AssignFromStack_OnCollisionStay2D_10);
            // OnEnable is typed Action<object>, with a single argument, so its setters cast to
            // that type rather than to the two-argument collision delegates.
            field = type.GetField ("OnEnable", flag);
            app.RegisterCLRFieldGetter (field, get_OnEnable_11);
            app.RegisterCLRFieldSetter (field, set_OnEnable_11);
            app.RegisterCLRFieldBinding (field, CopyToStack_OnEnable_11, AssignFromStack_OnEnable_11);
        }

        /// <summary>
        /// __esp points one past the top of the interpreter stack. The receiver is the only entry
        /// for this call and sits at __esp - 1, so __ret and ptr_of_this_method both land on that
        /// slot. The receiver is popped and the result is pushed into the same place, leaving the
        /// stack height unchanged.
        /// </summary>
        private static unsafe ILRuntime.Runtime.Stack.StackObject* GetTypes_0 (ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
            // The return value overwrites the receiver's slot, so this is computed before anything
            // is freed.
            ILRuntime.Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            // ToObject reads the receiver from the slot, using __mStack for values held there.
            // CheckCLRTypes converts it to the CLR type before the cast, and an object that is not
            // an ET.CodeLoader makes the cast throw. A null receiver gets through the cast and
            // throws NullReferenceException at the call below.
            ET.CodeLoader instance_of_this_method = (ET.CodeLoader)typeof(ET.CodeLoader).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot is freed only after ToObject has read it, because PushObject reuses the
            // same slot for the result.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetTypes();

            // PushObject stores the result at __ret and returns the pointer just past it, which
            // becomes the new top of the stack after the call.
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// Instance is static, so the owner argument o is never read and may be null.
        /// </summary>
        static object get_Instance_0 (ref object o) {
            return ET.CodeLoader.Instance;
        }

        /// <summary>
        /// Pushes the current static value at __ret and returns the next free slot. As with the
        /// getter, o is ignored.
        /// </summary>
        static unsafe ILRuntime.Runtime.Stack.StackObject* CopyToStack_Instance_0 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __ret, System.Collections.Generic.IList<object> __mStack) {
            var result_of_this_method = ET.CodeLoader.Instance;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject (__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v clears Instance. A value of any type other than ET.CodeLoader throws
        /// InvalidCastException and leaves the field unchanged.
        /// </summary>
        static void set_Instance_0 (ref object o, object v) {
            ET.CodeLoader.Instance = (ET.CodeLoader) v;
        }

        /// <summary>
        /// Reads the new value from the slot at ptr_of_this_method, converts it with CheckCLRTypes,
        /// stores it in the static field and returns the slot pointer unchanged.
        /// </summary>
        static unsafe StackObject* AssignFromStack_Instance_0 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* ptr_of_this_method, System.Collections.Generic.IList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            ET.CodeLoader instance_of_this_method = (ET.CodeLoader) typeof(ET.CodeLoader).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ET.CodeLoader.Instance = instance_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// o must be the owning ET.CodeLoader. A null o throws NullReferenceException, and any
        /// other type throws InvalidCastException.
        /// </summary>
        static object get_Update_1 (ref object o) {
            return ((ET.CodeLoader) o).Update;
        }

        /// <summary>
        /// Pushes the Update delegate, which may be null, at __ret and returns the slot after it.
        /// </summary>
        static unsafe ILRuntime.Runtime.Stack.StackObject* CopyToStack_Update_1 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __ret, System.Collections.Generic.IList<object> __mStack) {
            var result_of_this_method = ((ET.CodeLoader) o).Update;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject (__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Assigning null unsets the Update callback, since a null reference casts to System.Action
        /// without error.
        /// </summary>
        static void set_Update_1 (ref object o, object v) {
            ((ET.CodeLoader) o).Update = (System.Action) v;
        }

        /// <summary>
        /// CheckCLRTypes runs before the cast so that the value from the stack arrives as a
        /// System.Action. Otherwise the cast to System.Action throws.
        /// </summary>
        static unsafe StackObject* AssignFromStack_Update_1 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* ptr_of_this_method, System.Collections.Generic.IList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action instance_of_this_method = (System.Action) typeof(System.Action).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((ET.CodeLoader) o).Update = instance_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Same shape as get_Update_1, for the LateUpdate field on the same instance.
        /// </summary>
        static object get_LateUpdate_2 (ref object o) {
            return ((ET.CodeLoader) o).LateUpdate;
        }

        /// <summary>
        /// Pushes LateUpdate at __ret and returns the pointer past it. The interpreter's stack top
        /// moves up by one.
        /// </summary>
        static unsafe ILRuntime.Runtime.Stack.StackObject* CopyToStack_LateUpdate_2 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __ret, System.Collections.Generic.IList<object> __mStack) {
            var result_of_this_method = ((ET.CodeLoader) o).LateUpdate;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject (__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Overwrites LateUpdate rather than combining with an existing delegate, so a previously
        /// stored handler is replaced.
        /// </summary>
        static void set_LateUpdate_2 (ref object o, object v) {
            ((ET.CodeLoader) o).LateUpdate = (System.Action) v;
        }

        /// <summary>
        /// Writes the converted value onto the instance passed as o, then returns the slot pointer
        /// as given.
        /// </summary>
        static unsafe StackObject* AssignFromStack_LateUpdate_2 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* ptr_of_this_method, System.Collections.Generic.IList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action instance_of_this_method = (System.Action) typeof(System.Action).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((ET.CodeLoader) o).LateUpdate = instance_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the ApplicationQuit delegate boxed as object for callers that go through the
        /// getter instead of the stack.
        /// </summary>
        static object get_ApplicationQuit_3 (ref object o) {
            return ((ET.CodeLoader) o).ApplicationQuit;
        }

        /// <summary>
        /// Pushes ApplicationQuit, using the same return-pointer rule as the other CopyToStack
        /// methods.
        /// </summary>
        static unsafe ILRuntime.Runtime.Stack.StackObject* CopyToStack_ApplicationQuit_3 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __ret, System.Collections.Generic.IList<object> __mStack) {
            var result_of_this_method = ((ET.CodeLoader) o).ApplicationQuit;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject (__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Replaces ApplicationQuit. Null clears it, and a non-Action value throws before any
        /// assignment happens.
        /// </summary>
        static void set_ApplicationQuit_3 (ref object o, object v) {
            ((ET.CodeLoader) o).ApplicationQuit = (System.Action) v;
        }

        /// <summary>
        /// Reads, converts and assigns ApplicationQuit from one stack slot. The owner comes from o,
        /// not from the stack.
        /// </summary>
        static unsafe StackObject* AssignFromStack_ApplicationQuit_3 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* ptr_of_this_method, System.Collections.Generic.IList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action instance_of_this_method = (System.Action) typeof(System.Action).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((ET.CodeLoader) o).ApplicationQuit = instance_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the Action&lt;bool&gt; stored in ApplicationPause, or null if none is set.
        /// </summary>
        static object get_ApplicationPause_4 (ref object o) {
            return ((ET.CodeLoader) o).ApplicationPause;
        }

        /// <summary>
        /// Pushes ApplicationPause onto the interpreter stack at __ret.
        /// </summary>
        static unsafe ILRuntime.Runtime.Stack.StackObject* CopyToStack_ApplicationPause_4 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __ret, System.Collections.Generic.IList<object> __mStack) {
            var result_of_this_method = ((ET.CodeLoader) o).ApplicationPause;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject (__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast here targets Action&lt;bool&gt;. A plain System.Action would throw
        /// InvalidCastException.
        /// </summary>
        static void set_ApplicationPause_4 (ref object o, object v) {
            ((ET.CodeLoader) o).ApplicationPause = (System.Action<System.Boolean>) v;
        }

        /// <summary>
        /// Converts the stack value with the closed generic type Action&lt;bool&gt;, so the
        /// conversion and the cast agree on the delegate signature.
        /// </summary>
        static unsafe StackObject* AssignFromStack_ApplicationPause_4 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* ptr_of_this_method, System.Collections.Generic.IList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<System.Boolean> instance_of_this_method = (System.Action<System.Boolean>) typeof(System.Action<System.Boolean>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((ET.CodeLoader) o).ApplicationPause = instance_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns OnCollisionEnter, a two-argument delegate taking an object and a
        /// UnityEngine.Collision.
        /// </summary>
        static object get_OnCollisionEnter_5 (ref object o) {
            return ((ET.CodeLoader) o).OnCollisionEnter;
        }

        /// <summary>
        /// Pushes OnCollisionEnter at __ret and returns the pointer past it.
        /// </summary>
        static unsafe ILRuntime.Runtime.Stack.StackObject* CopyToStack_OnCollisionEnter_5 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __ret, System.Collections.Generic.IList<object> __mStack) {
            var result_of_this_method = ((ET.CodeLoader) o).OnCollisionEnter;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject (__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Requires exactly Action&lt;object, Collision&gt;. A Collision2D-typed delegate is a
        /// different type and throws.
        /// </summary>
        static void set_OnCollisionEnter_5 (ref object o, object v) {
            ((ET.CodeLoader) o).OnCollisionEnter = (System.Action<System.Object, UnityEngine.Collision>) v;
        }

        /// <summary>
        /// Assigns OnCollisionEnter from the stack slot after CheckCLRTypes conversion.
        /// </summary>
        static unsafe StackObject* AssignFromStack_OnCollisionEnter_5 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* ptr_of_this_method, System.Collections.Generic.IList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<System.Object, UnityEngine.Collision> instance_of_this_method = (System.Action<System.Object, UnityEngine.Collision>) typeof(System.Action<System.Object, UnityEngine.Collision>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((ET.CodeLoader) o).OnCollisionEnter = instance_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns OnCollisionExit, which has the same delegate type as OnCollisionEnter.
        /// </summary>
        static object get_OnCollisionExit_6 (ref object o) {
            return ((ET.CodeLoader) o).OnCollisionExit;
        }

        /// <summary>
        /// Pushes OnCollisionExit using the shared PushObject path.
        /// </summary>
        static unsafe ILRuntime.Runtime.Stack.StackObject* CopyToStack_OnCollisionExit_6 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __ret, System.Collections.Generic.IList<object> __mStack) {
            var result_of_this_method = ((ET.CodeLoader) o).OnCollisionExit;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject (__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Null clears OnCollisionExit, and any existing handler is replaced rather than combined.
        /// </summary>
        static void set_OnCollisionExit_6 (ref object o, object v) {
            ((ET.CodeLoader) o).OnCollisionExit = (System.Action<System.Object, UnityEngine.Collision>) v;
        }

        /// <summary>
        /// Reads and assigns OnCollisionExit, then returns the unchanged slot pointer.
        /// </summary>
        static unsafe StackObject* AssignFromStack_OnCollisionExit_6 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* ptr_of_this_method, System.Collections.Generic.IList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<System.Object, UnityEngine.Collision> instance_of_this_method = (System.Action<System.Object, UnityEngine.Collision>) typeof(System.Action<System.Object, UnityEngine.Collision>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((ET.CodeLoader) o).OnCollisionExit = instance_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns OnCollisionStay from the owning instance.
        /// </summary>
        static object get_OnCollisionStay_7 (ref object o) {
            return ((ET.CodeLoader) o).OnCollisionStay;
        }

        /// <summary>
        /// Pushes OnCollisionStay at __ret.
        /// </summary>
        static unsafe ILRuntime.Runtime.Stack.StackObject* CopyToStack_OnCollisionStay_7 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __ret, System.Collections.Generic.IList<object> __mStack) {
            var result_of_this_method = ((ET.CodeLoader) o).OnCollisionStay;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject (__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Sets OnCollisionStay. The cast matches the 3D collision delegate type used by the two
        /// fields above.
        /// </summary>
        static void set_OnCollisionStay_7 (ref object o, object v) {
            ((ET.CodeLoader) o).OnCollisionStay = (System.Action<System.Object, UnityEngine.Collision>) v;
        }

        /// <summary>
        /// Converts the value and assigns it to OnCollisionStay.
        /// </summary>
        static unsafe StackObject* AssignFromStack_OnCollisionStay_7 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* ptr_of_this_method, System.Collections.Generic.IList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<System.Object, UnityEngine.Collision> instance_of_this_method = (System.Action<System.Object, UnityEngine.Collision>) typeof(System.Action<System.Object, UnityEngine.Collision>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((ET.CodeLoader) o).OnCollisionStay = instance_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// First of the three 2D fields, typed Action&lt;object, UnityEngine.Collision2D&gt;.
        /// </summary>
        static object get_OnCollisionEnter2D_8 (ref object o) {
            return ((ET.CodeLoader) o).OnCollisionEnter2D;
        }

        /// <summary>
        /// Pushes OnCollisionEnter2D at __ret.
        /// </summary>
        static unsafe ILRuntime.Runtime.Stack.StackObject* CopyToStack_OnCollisionEnter2D_8 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __ret, System.Collections.Generic.IList<object> __mStack) {
            var result_of_this_method = ((ET.CodeLoader) o).OnCollisionEnter2D;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject (__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Casts to the 2D delegate type. A delegate taking UnityEngine.Collision fails here.
        /// </summary>
        static void set_OnCollisionEnter2D_8 (ref object o, object v) {
            ((ET.CodeLoader) o).OnCollisionEnter2D = (System.Action<System.Object, UnityEngine.Collision2D>) v;
        }

        /// <summary>
        /// Assigns OnCollisionEnter2D from the stack after conversion to the 2D delegate type.
        /// </summary>
        static unsafe StackObject* AssignFromStack_OnCollisionEnter2D_8 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* ptr_of_this_method, System.Collections.Generic.IList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<System.Object, UnityEngine.Collision2D> instance_of_this_method = (System.Action<System.Object, UnityEngine.Collision2D>) typeof(System.Action<System.Object, UnityEngine.Collision2D>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((ET.CodeLoader) o).OnCollisionEnter2D = instance_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns OnCollisionExit2D boxed as object.
        /// </summary>
        static object get_OnCollisionExit2D_9 (ref object o) {
            return ((ET.CodeLoader) o).OnCollisionExit2D;
        }

        /// <summary>
        /// Pushes OnCollisionExit2D and returns the next free slot.
        /// </summary>
        static unsafe ILRuntime.Runtime.Stack.StackObject* CopyToStack_OnCollisionExit2D_9 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __ret, System.Collections.Generic.IList<object> __mStack) {
            var result_of_this_method = ((ET.CodeLoader) o).OnCollisionExit2D;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject (__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Replaces or clears OnCollisionExit2D.
        /// </summary>
        static void set_OnCollisionExit2D_9 (ref object o, object v) {
            ((ET.CodeLoader) o).OnCollisionExit2D = (System.Action<System.Object, UnityEngine.Collision2D>) v;
        }

        /// <summary>
        /// Reads, converts and stores OnCollisionExit2D.
        /// </summary>
        static unsafe StackObject* AssignFromStack_OnCollisionExit2D_9 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* ptr_of_this_method, System.Collections.Generic.IList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<System.Object, UnityEngine.Collision2D> instance_of_this_method = (System.Action<System.Object, UnityEngine.Collision2D>) typeof(System.Action<System.Object, UnityEngine.Collision2D>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((ET.CodeLoader) o).OnCollisionExit2D = instance_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns OnCollisionStay2D, the last of the collision fields.
        /// </summary>
        static object get_OnCollisionStay2D_10 (ref object o) {
            return ((ET.CodeLoader) o).OnCollisionStay2D;
        }

        /// <summary>
        /// Pushes OnCollisionStay2D at __ret.
        /// </summary>
        static unsafe ILRuntime.Runtime.Stack.StackObject* CopyToStack_OnCollisionStay2D_10 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __ret, System.Collections.Generic.IList<object> __mStack) {
            var result_of_this_method = ((ET.CodeLoader) o).OnCollisionStay2D;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject (__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Sets OnCollisionStay2D using the 2D delegate cast.
        /// </summary>
        static void set_OnCollisionStay2D_10 (ref object o, object v) {
            ((ET.CodeLoader) o).OnCollisionStay2D = (System.Action<System.Object, UnityEngine.Collision2D>) v;
        }

        /// <summary>
        /// Converts and assigns OnCollisionStay2D, returning the slot pointer unchanged.
        /// </summary>
        static unsafe StackObject* AssignFromStack_OnCollisionStay2D_10 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* ptr_of_this_method, System.Collections.Generic.IList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<System.Object, UnityEngine.Collision2D> instance_of_this_method = (System.Action<System.Object, UnityEngine.Collision2D>) typeof(System.Action<System.Object, UnityEngine.Collision2D>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((ET.CodeLoader) o).OnCollisionStay2D = instance_of_this_method;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns OnEnable, the only single-argument Action&lt;object&gt; field bound here.
        /// </summary>
        static object get_OnEnable_11 (ref object o) {
            return ((ET.CodeLoader) o).OnEnable;
        }

        /// <summary>
        /// Pushes OnEnable at __ret and returns the pointer past it.
        /// </summary>
        static unsafe ILRuntime.Runtime.Stack.StackObject* CopyToStack_OnEnable_11 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __ret, System.Collections.Generic.IList<object> __mStack) {
            var result_of_this_method = ((ET.CodeLoader) o).OnEnable;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject (__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Casts to Action&lt;object&gt;. Null clears OnEnable, and any other delegate type throws.
        /// </summary>
        static void set_OnEnable_11 (ref object o, object v) {
            ((ET.CodeLoader) o).OnEnable = (System.Action<System.Object>) v;
        }

        /// <summary>
        /// Last field binding. It reads, converts and assigns OnEnable exactly as the other
        /// AssignFromStack methods do.
        /// </summary>
        static unsafe StackObject* AssignFromStack_OnEnable_11 (ref object o, ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* ptr_of_this_method, System.Collections.Generic.IList<object> __mStack) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Action<System.Object> instance_of_this_method = (System.Action<System.Object>) typeof(System.Action<System.Object>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((ET.CodeLoader) o).OnEnable = instance_of_this_method;
            return ptr_of_this_method;
        }
    }
}
