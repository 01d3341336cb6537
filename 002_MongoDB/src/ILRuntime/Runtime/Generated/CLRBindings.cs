/*
 * Registers ILRuntime CLR method redirections for a fixed list of .NET, Unity, DOTween,
 * DragonBones, ProtoBuf, LitJson and project types, so interpreted code calls those methods
 * through generated stubs. Unity runs RegisterBindingAction before the first scene loads, and it
 * hands Initialize to CLRBindingUtils as a callback rather than running it. When Initialize is
 * later invoked with an AppDomain, it calls each generated binding class's Register in turn
 * against that same AppDomain. The class keeps no state of its own, and Shutdown has an empty
 * body.
 */
using System;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.Reflection;
using ILRuntime.Runtime.Enviorment;
namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Static-only; everything registered lives in the AppDomain passed to Initialize.
    /// </summary>
    class CLRBindings
    {

        /// <summary>
        /// Unity calls a static method marked this way once at startup, before the first scene
        /// loads, with no scene object or MonoBehaviour involved. Private access is fine because
        /// Unity finds the method through the attribute.
        /// </summary>
        [UnityEngine.RuntimeInitializeOnLoadMethod(UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad)]
        static private void RegisterBindingAction()
        {
            // Initialize is passed as a method group, so it becomes a delegate taking an
            // AppDomain. Nothing is bound here; registration waits until whoever holds the
            // AppDomain invokes the callback.
            ILRuntime.Runtime.CLRBinding.CLRBindingUtils.RegisterBindingAction(Initialize);
        }

        /// <summary>
        /// Public, so it can also be called directly instead of through the callback. Every
        /// registration is made on the app argument alone, so each AppDomain needs its own call. As
        /// the DOTween bindings show, each Register finds a method by name and exact parameter
        /// types and maps it to a stub. These redirections only change how interpreted code reaches
        /// those methods; ordinary CLR callers are untouched.
        /// </summary>
        static public void Initialize(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Lookups use BindingFlags.DeclaredOnly, so a method is only found on the type that
            // declares it. Calling Dispose() on a MemoryStream resolves to Stream.Dispose(), which
            // is why Stream is bound next to its derived types.
            System_IO_BinaryWriter_Binding.Register(app);
            System_IO_BinaryReader_Binding.Register(app);
            System_IO_Stream_Binding.Register(app);
            System_Byte_Binding.Register(app);
            System_IO_MemoryStream_Binding.Register(app);
            System_Buffer_Binding.Register(app);
            // Each closed generic type gets its own binding because reflection returns a separate
            // MethodInfo per instantiation. List<byte>.Add and List<Type>.Add are different
            // methods, so binding one does nothing for the other.
            System_Collections_Generic_List_1_Byte_Binding.Register(app);
            // A call made through a variable typed as IFormatter targets the interface method,
            // which is a different MethodInfo from BinaryFormatter's own, so both types are
            // registered.
            System_Runtime_Serialization_Formatters_Binary_BinaryFormatter_Binding.Register(app);
            System_Runtime_Serialization_IFormatter_Binding.Register(app);
            // A using statement on a class calls Dispose through IDisposable. Object covers
            // ToString, Equals and GetHashCode on types that inherit them unchanged.
            System_IDisposable_Binding.Register(app);
            System_Object_Binding.Register(app);
            // DataContractSerializer is paired with XmlObjectSerializer because members it only
            // inherits are found on the base under DeclaredOnly.
            System_Runtime_Serialization_DataContractSerializer_Binding.Register(app);
            System_Runtime_Serialization_XmlObjectSerializer_Binding.Register(app);
            System_String_Binding.Register(app);
            System_Exception_Binding.Register(app);
            System_Text_Encoding_Binding.Register(app);
            // DES.Create is declared on DES, while IV and CreateEncryptor come from
            // SymmetricAlgorithm, so both types need registering.
            System_Security_Cryptography_DES_Binding.Register(app);
            System_Security_Cryptography_SymmetricAlgorithm_Binding.Register(app);
            System_Security_Cryptography_CryptoStream_Binding.Register(app);
            System_Convert_Binding.Register(app);
            System_Type_Binding.Register(app);
            System_Collections_Generic_List_1_Type_Binding.Register(app);
            // Each primitive struct is bound separately, since Parse, ToString and CompareTo on
            // Int32 are different methods from the same names on Int64 or Single.
            System_Boolean_Binding.Register(app);
            System_Char_Binding.Register(app);
            System_SByte_Binding.Register(app);
            System_Int16_Binding.Register(app);
            System_Int32_Binding.Register(app);
            System_Int64_Binding.Register(app);
            System_UInt16_Binding.Register(app);
            System_UInt32_Binding.Register(app);
            System_UInt64_Binding.Register(app);
            System_Single_Binding.Register(app);
            System_Double_Binding.Register(app);
            System_Decimal_Binding.Register(app);
            System_Guid_Binding.Register(app);
            System_BitConverter_Binding.Register(app);
            // ILRuntime represents objects of interpreted classes as ILTypeInstance, so a list of
            // script-defined objects is a List<ILTypeInstance> on the CLR side. Its Enumerator is
            // a separate nested struct, used by foreach through GetEnumerator, MoveNext and
            // Current, and is registered on its own.
            System_Collections_Generic_List_1_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_List_1_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_List_1_Single_Binding.Register(app);
            // Async builders and task types are bound once per result type that occurs: Boolean,
            // ILTypeInstance, GameObject and TextAsset further down. A compiled async method calls
            // Create, Start, AwaitUnsafeOnCompleted and SetResult on the builder closed over its
            // own result type.
            ET_ETAsyncTaskMethodBuilder_Binding.Register(app);
            UnityEngine_Debug_Binding.Register(app);
            ET_ETTask_Binding.Register(app);
            UnityEngine_Application_Binding.Register(app);
            ET_AsyncETVoidMethodBuilder_Binding.Register(app);
            ET_ETCancellationToken_Binding.Register(app);
            ET_ETTask_1_Boolean_Binding.Register(app);
            ET_ThreadSynchronizationContext_Binding.Register(app);
            ET_TimeInfo_Binding.Register(app);
            ET_Options_Binding.Register(app);
            // Invoking a delegate calls its Invoke method, and Action, Action<string> and
            // Action<bool> each have their own Invoke. This is why a binding appears per delegate
            // type throughout this list.
            System_Collections_Generic_List_1_Action_Binding.Register(app);
            System_Collections_Generic_List_1_Action_Binding_Enumerator_Binding.Register(app);
            System_Action_Binding.Register(app);
            // Unity components follow the DeclaredOnly rule too. GetComponent is declared on
            // Component, while name and Destroy are declared on UnityEngine.Object, so calls on a
            // Transform or Button resolve to those bases.
            UnityEngine_Transform_Binding.Register(app);
            UnityEngine_Object_Binding.Register(app);
            UnityEngine_Component_Binding.Register(app);
            UnityEngine_UI_Button_Binding.Register(app);
            // UnityEvent and UnityEvent<bool> are distinct types, so AddListener on Button.onClick
            // and on Toggle.onValueChanged need separate bindings.
            UnityEngine_Events_UnityEvent_Binding.Register(app);
            UnityEngine_UI_Toggle_Binding.Register(app);
            UnityEngine_Events_UnityEvent_1_Boolean_Binding.Register(app);
            ET_Log_Binding.Register(app);
            // The dictionary, its Enumerator and the KeyValuePair it yields are bound separately.
            // A foreach over a dictionary reads each entry through the Key and Value getters
            // declared on KeyValuePair.
            System_Collections_Generic_Dictionary_2_Int64_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_SortedDictionary_2_Int64_List_1_Int64_Binding.Register(app);
            ET_TimeHelper_Binding.Register(app);
            System_Collections_Generic_SortedDictionary_2_Int64_List_1_Int64_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int64_List_1_Int64_Binding.Register(app);
            System_Collections_Generic_Queue_1_Int64_Binding.Register(app);
            ET_MultiMap_2_Int64_Int64_Binding.Register(app);
            System_Collections_Generic_List_1_Int64_Binding.Register(app);
            System_Collections_Generic_List_1_Int64_Binding_Enumerator_Binding.Register(app);
            ET_ETAsyncTaskMethodBuilder_1_Boolean_Binding.Register(app);
            // Type derives from MemberInfo, so Name or GetCustomAttributes called on a Type are
            // found on MemberInfo.
            System_Reflection_MemberInfo_Binding.Register(app);
            System_Collections_Generic_HashSet_1_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_HashSet_1_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Type_ILTypeInstance_Binding.Register(app);
            // Iterating dict.Values passes through three types: the dictionary, its
            // ValueCollection and that collection's Enumerator. Each closed version is bound, and
            // the pattern repeats below for other key and value types.
            System_Collections_Generic_Dictionary_2_Int64_ILTypeInstance_Binding_ValueCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int64_ILTypeInstance_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Type_ILTypeInstance_Binding_ValueCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Type_ILTypeInstance_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Type_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Type_ILTypeInstance_Binding.Register(app);
            System_Activator_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Type_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Type_HashSet_1_Type_Binding.Register(app);
            System_Collections_Generic_List_1_Type_Binding_Enumerator_Binding.Register(app);
            ET_UnOrderMultiMapSet_2_Type_Type_Binding.Register(app);
            System_Collections_Generic_HashSet_1_Type_Binding.Register(app);
            System_Collections_Generic_HashSet_1_Type_Binding_Enumerator_Binding.Register(app);
            ET_UnOrderMultiMap_2_Type_Object_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Type_List_1_Object_Binding.Register(app);
            System_Collections_Generic_List_1_Object_Binding.Register(app);
            System_Reflection_Assembly_Binding.Register(app);
            System_Reflection_AssemblyName_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Assembly_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Assembly_Binding_ValueCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Assembly_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_List_1_Object_Binding_Enumerator_Binding.Register(app);
            ET_ObjectHelper_Binding.Register(app);
            System_Text_StringBuilder_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Type_Int32_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int64_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int64_ILTypeInstance_Binding.Register(app);
            // LINQ calls compile to static Enumerable methods, and their results are used through
            // interfaces. IEnumerator<T> declares only Current, MoveNext comes from the
            // non-generic IEnumerator, and Dispose comes from IDisposable. So three interface
            // bindings take part in one foreach over a LINQ result.
            System_Linq_Enumerable_Binding.Register(app);
            System_Collections_Generic_IEnumerable_1_KeyValuePair_2_Type_Int32_Binding.Register(app);
            System_Collections_Generic_IEnumerator_1_KeyValuePair_2_Type_Int32_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Type_Int32_Binding.Register(app);
            System_Collections_IEnumerator_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Type_UnOrderMultiMap_2_Type_Object_Binding.Register(app);
            System_DateTime_Binding.Register(app);
            System_Collections_Generic_Queue_1_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Type_Object_Binding.Register(app);
            // RuntimeTypeModel is paired with its base TypeModel for the same DeclaredOnly reason.
            ProtoBuf_Meta_RuntimeTypeModel_Binding.Register(app);
            ProtoBuf_Meta_TypeModel_Binding.Register(app);
            ProtoBuf_Serializer_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding.Register(app);
            ET_CodeLoader_Binding.Register(app);
            UnityEngine_GameObject_Binding.Register(app);
            LitJson_JsonMapper_Binding.Register(app);
            System_IO_Compression_GZipStream_Binding.Register(app);
            // A lock statement compiles to Monitor.Enter and Monitor.Exit, so Monitor covers locks
            // written in interpreted code.
            System_Threading_Monitor_Binding.Register(app);
            System_TimeSpan_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Byte_Array_Binding.Register(app);
            ET_ListComponent_1_Task_Binding.Register(app);
            // Awaiting a Task<T> calls GetAwaiter on the task, then IsCompleted and GetResult on
            // TaskAwaiter<T>. So Task, its awaiter and TaskCompletionSource are bound per result
            // type, as with ILTypeInstance, AssetBundle and TextAsset below.
            System_Threading_Tasks_Task_Binding.Register(app);
            System_Collections_Generic_List_1_Task_Binding.Register(app);
            System_Runtime_CompilerServices_TaskAwaiter_Binding.Register(app);
            System_Collections_Generic_Queue_1_ValueTuple_3_Int32_Int64_Int32_Binding.Register(app);
            System_Collections_Generic_SortedDictionary_2_Int64_List_1_ILTypeInstance_Binding.Register(app);
            System_ValueTuple_3_Int32_Int64_Int32_Binding.Register(app);
            System_Collections_Generic_SortedDictionary_2_Int64_List_1_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int64_List_1_ILTypeInstance_Binding.Register(app);
            ET_MultiMap_2_Int64_ILTypeInstance_Binding.Register(app);
            ET_ETAsyncTaskMethodBuilder_1_ILTypeInstance_Binding.Register(app);
            ET_ETTask_1_ILTypeInstance_Binding.Register(app);
            UnityEngine_LayerMask_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding.Register(app);
            ET_ComponentView_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding_ValueCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_List_1_String_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_UILayer_Transform_Binding.Register(app);
            ReferenceCollector_Binding.Register(app);
            ET_UILayerScript_Binding.Register(app);
            UnityEngine_Networking_UnityWebRequest_Binding.Register(app);
            ET_AcceptAllCertificate_Binding.Register(app);
            System_Collections_Generic_List_1_UnityWebRequest_Binding.Register(app);
            System_Collections_Generic_List_1_UnityWebRequest_Binding_Enumerator_Binding.Register(app);
            UnityEngine_PlayerPrefs_Binding.Register(app);
            UnityEngine_Networking_DownloadHandler_Binding.Register(app);
            System_IO_FileStream_Binding.Register(app);
            ET_ETTaskCompleted_Binding.Register(app);
            // SocketTaskExtensions is a static extension class, so awaitable socket calls written
            // on a Socket are static calls on that class and are redirected there.
            System_Net_Sockets_Socket_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int64_Action_1_ILTypeInstance_Binding.Register(app);
            System_Net_Sockets_SocketTaskExtensions_Binding.Register(app);
            System_Action_1_String_Binding.Register(app);
            System_Action_1_ILTypeInstance_Binding.Register(app);
            System_Threading_Tasks_TaskCompletionSource_1_ILTypeInstance_Binding.Register(app);
            System_Threading_Tasks_Task_1_ILTypeInstance_Binding.Register(app);
            System_Runtime_CompilerServices_TaskAwaiter_1_ILTypeInstance_Binding.Register(app);
            UnityEngine_Time_Binding.Register(app);
            System_Runtime_CompilerServices_AsyncTaskMethodBuilder_1_AssetBundle_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_String_Binding.Register(app);
            UnityEngine_AssetBundleCreateRequest_Binding.Register(app);
            System_Threading_Tasks_TaskCompletionSource_1_AssetBundle_Binding.Register(app);
            UnityEngine_AssetBundle_Binding.Register(app);
            UnityEngine_AsyncOperation_Binding.Register(app);
            System_Threading_Tasks_Task_1_AssetBundle_Binding.Register(app);
            System_Runtime_CompilerServices_TaskAwaiter_1_AssetBundle_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Dictionary_2_String_Object_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Object_Binding.Register(app);
            ET_Define_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_AssetBundle_Binding.Register(app);
            System_IO_Path_Binding.Register(app);
            UnityEngine_Texture_Binding.Register(app);
            UnityEngine_Rect_Binding.Register(app);
            UnityEngine_Vector2_Binding.Register(app);
            UnityEngine_Sprite_Binding.Register(app);
            UnityEngine_AssetBundleManifest_Binding.Register(app);
            ET_PathHelper_Binding.Register(app);
            System_IO_File_Binding.Register(app);
            ET_ListComponent_1_String_Binding.Register(app);
            System_Collections_Generic_List_1_String_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_HashSet_1_String_Binding.Register(app);
            System_Array_Binding.Register(app);
            System_Collections_Generic_List_1_Sprite_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Object_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_String_Object_Binding.Register(app);
            System_Collections_Generic_List_1_Int32_Binding.Register(app);
            System_Collections_Generic_List_1_Int32_Binding_Enumerator_Binding.Register(app);
            System_Math_Binding.Register(app);
            UnityEngine_UI_Text_Binding.Register(app);
            UnityEngine_TextGenerator_Binding.Register(app);
            ET_ETAsyncTaskMethodBuilder_1_GameObject_Binding.Register(app);
            ET_ETAsyncTaskMethodBuilder_1_TextAsset_Binding.Register(app);
            System_Action_1_Boolean_Binding.Register(app);
            System_TimeZoneInfo_Binding.Register(app);
            // The string-keyed UnityAction maps come in arities zero to four. Each is followed by
            // its own delegate type, whose Invoke differs per arity.
            System_Collections_Generic_Dictionary_2_String_UnityAction_Binding.Register(app);
            UnityEngine_Events_UnityAction_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_UnityAction_1_Object_Binding.Register(app);
            UnityEngine_Events_UnityAction_1_Object_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_UnityAction_2_Object_Object_Binding.Register(app);
            UnityEngine_Events_UnityAction_2_Object_Object_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_UnityAction_3_Object_Object_Object_Binding.Register(app);
            UnityEngine_Events_UnityAction_3_Object_Object_Object_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_UnityAction_4_Object_Object_Object_Object_Binding.Register(app);
            UnityEngine_Events_UnityAction_4_Object_Object_Object_Object_Binding.Register(app);
            UnityEngine_Color32_Binding.Register(app);
            // An async void method uses AsyncVoidMethodBuilder rather than a task builder, so it
            // needs its own binding.
            System_Runtime_CompilerServices_AsyncVoidMethodBuilder_Binding.Register(app);
            System_Random_Binding.Register(app);
            UnityEngine_CanvasGroup_Binding.Register(app);
            UnityEngine_UI_Image_Binding.Register(app);
            // The DOTween shortcut and settings classes are static extension classes, so a tween
            // call written on a Transform, Image or Text is a static call matched by its exact
            // parameter types.
            DG_Tweening_ShortcutExtensions_Binding.Register(app);
            UnityEngine_Vector3_Binding.Register(app);
            DG_Tweening_TweenSettingsExtensions_Binding.Register(app);
            UnityEngine_Behaviour_Binding.Register(app);
            UnityEngine_UI_ContentSizeFitter_Binding.Register(app);
            UnityEngine_RectTransform_Binding.Register(app);
            DG_Tweening_ShortcutExtensions46_Binding.Register(app);
            UnityEngine_Color_Binding.Register(app);
            // The color and material members of Image and Text are declared on Graphic, which is
            // why Graphic sits beside them.
            UnityEngine_UI_Graphic_Binding.Register(app);
            UnityEngine_Camera_Binding.Register(app);
            EventPermeate_Binding.Register(app);
            UnityEngine_RectTransformUtility_Binding.Register(app);
            UnityEngine_Vector4_Binding.Register(app);
            UnityEngine_Material_Binding.Register(app);
            UnityEngine_Mathf_Binding.Register(app);
            System_Collections_Generic_List_1_Boolean_Binding.Register(app);
            // The interactable member of Button, Slider or InputField is declared on Selectable.
            UnityEngine_UI_Selectable_Binding.Register(app);
            UnityEngine_UI_ScrollRect_Binding.Register(app);
            // RemoveAllListeners is declared on UnityEventBase, so it is not found through the
            // typed UnityEvent bindings.
            UnityEngine_Events_UnityEventBase_Binding.Register(app);
            UnityEngine_Quaternion_Binding.Register(app);
            UnityEngine_Mesh_Binding.Register(app);
            UnityEngine_CanvasRenderer_Binding.Register(app);
            UnityEngine_Resources_Binding.Register(app);
            ET_RandomHelper_Binding.Register(app);
            UnityEngine_UI_InputField_Binding.Register(app);
            System_Collections_Generic_List_1_Button_Binding.Register(app);
            System_Collections_Generic_List_1_Button_Binding_Enumerator_Binding.Register(app);
            System_Text_RegularExpressions_Regex_Binding.Register(app);
            UnityEngine_Events_UnityEvent_1_String_Binding.Register(app);
            UnityEngine_UI_LayoutRebuilder_Binding.Register(app);
            ET_EnumHelper_Binding.Register(app);
            ET_ETTask_1_GameObject_Binding.Register(app);
            System_Action_2_Boolean_Int64_Binding.Register(app);
            UnityEngine_SystemInfo_Binding.Register(app);
            UnityEngine_UI_Slider_Binding.Register(app);
            UnityEngine_Events_UnityEvent_1_Single_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Action_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Action_Binding_KeyCollection_Binding.Register(app);
            DragonBones_UnityArmatureComponent_Binding.Register(app);
            DragonBones_Animation_Binding.Register(app);
            UnityEngine_Events_UnityEvent_1_Vector2_Binding.Register(app);
            System_Collections_Generic_IEnumerable_1_AssetBundle_Binding.Register(app);
            System_Collections_Generic_IEnumerator_1_AssetBundle_Binding.Register(app);
            System_Action_2_Int32_Boolean_Binding.Register(app);
            System_Action_3_Int32_Int32_Boolean_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_List_1_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_List_1_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_List_1_ILTypeInstance_Binding.Register(app);
            UnityEngine_EventSystems_EventSystem_Binding.Register(app);
            EventDrag_Binding.Register(app);
            UnityEngine_Input_Binding.Register(app);
            UnityEngine_EventSystems_PointerEventData_Binding.Register(app);
            UnityEngine_EventSystems_RaycastResult_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Button_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Button_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_Button_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_ILTypeInstance_Binding.Register(app);
            System_Action_1_Int32_Binding.Register(app);
            System_Action_1_Int64_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_AnimationClip_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_AnimationData_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_AnimationData_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_String_AnimationData_Binding.Register(app);
            DragonBones_AnimationData_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int64_Transform_Binding.Register(app);
            System_Collections_Generic_List_1_Transform_Binding.Register(app);
            System_Collections_Generic_List_1_Vector3_Binding.Register(app);
            System_Environment_Binding.Register(app);
            UnityEngine_TextMesh_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int64_List_1_Int64_Binding.Register(app);
            UnityEngine_Vector2Int_Binding.Register(app);
            UnityEngine_TextAsset_Binding.Register(app);
            UnityEngine_Touch_Binding.Register(app);
            System_Collections_Generic_List_1_Image_Binding.Register(app);
            DragonBonesManager_Binding.Register(app);
            DG_Tweening_DOTween_Binding.Register(app);
            System_Action_1_GameObject_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_String_ILTypeInstance_Binding.Register(app);
            System_Runtime_CompilerServices_AsyncTaskMethodBuilder_1_TextAsset_Binding.Register(app);
            ServerProtocol_MapData_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Grid_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Grid_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_String_Grid_Binding.Register(app);
            ServerProtocol_Grid_Binding.Register(app);
            ServerProtocol_MapDataEx_Binding.Register(app);
            UnityEngine_ResourceRequest_Binding.Register(app);
            System_Threading_Tasks_TaskCompletionSource_1_TextAsset_Binding.Register(app);
            System_Threading_Tasks_Task_1_TextAsset_Binding.Register(app);
            System_Runtime_CompilerServices_TaskAwaiter_1_TextAsset_Binding.Register(app);
            ET_ETTask_1_TextAsset_Binding.Register(app);
            System_Collections_Generic_List_1_UnityArmatureComponent_Binding.Register(app);
            System_Collections_Generic_List_1_UnityArmatureComponent_Binding_Enumerator_Binding.Register(app);
            UnityEngine_AudioSource_Binding.Register(app);
            UnityEngine_AudioClip_Binding.Register(app);
            ET_ETVoid_Binding.Register(app);
            // MD5.Create is declared on MD5, while ComputeHash is declared on HashAlgorithm, so
            // both are bound.
            System_Security_Cryptography_MD5_Binding.Register(app);
            System_Security_Cryptography_HashAlgorithm_Binding.Register(app);
            // Methods GregorianCalendar inherits without overriding are only found on Calendar.
            System_Globalization_GregorianCalendar_Binding.Register(app);
            System_Globalization_Calendar_Binding.Register(app);
            // Queue<HashSet<ILTypeInstance>> is a different closed type from
            // HashSet<ILTypeInstance>. Binding the inner container does not cover the outer
            // queue's Enqueue and Dequeue.
            System_Collections_Generic_Queue_1_HashSet_1_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Queue_1_Dictionary_2_Type_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Queue_1_Dictionary_2_Int64_ILTypeInstance_Binding.Register(app);
        }

        /// <summary>
        /// Release the CLR binding, please invoke this BEFORE ILRuntime Appdomain destroy
        /// </summary>
        static public void Shutdown(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
        }
    }
}
