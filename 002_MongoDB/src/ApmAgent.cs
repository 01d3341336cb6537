/*
 * Catches Unity exceptions and reports them to LGApmService. Init tags the service with the SDK
 * version, then subscribes to Unity's log callback and to the AppDomain unhandled-exception event.
 * Both handlers do nothing until the static initialized flag is set, and that only happens during
 * registration. Logged exceptions go through the string-parsing overload of _HandleException, and
 * thrown Exception objects go through the reflection-based overload. Each overload builds a name,
 * a reason and stack text and calls ReportException, which tidies the trace and adds extra fields
 * before forwarding to the service.
 */
using System;
using System.Collections.Generic;
using FenvaDex.Union;
using UnityEngine;
using System.Linq;

public sealed class ApmAgent
{
    /// <summary>
    /// Used both as the APM tag name and as a key in ReportException's ext dictionary, so a
    /// caller's appendExt entry with this key is dropped.
    /// </summary>
    private const string UnitySdkVersion = "unitySdkVersion";
    /// <summary>
    /// ext key for the first raw line of the stack trace.
    /// </summary>
    private const string LastFrame = "lastFrame";
    /// <summary>
    /// Set only by _RegisterExceptionHandler, and every handler checks it before doing anything.
    /// </summary>
    private static bool _isInitialized = false;
    public static void Init()
    {
        // An early return on a second call stops the two += subscriptions from being added again,
        // which would report each exception twice.
        if(IsInitialized)
        {
            Log.D("ApmAgent has already been initialized.");
            return;
        }
        LGApmService.Instance.AddApmTags(UnitySdkVersion, "2.4.4.3");
        _RegisterExceptionHandler();
    }

    private static void _RegisterExceptionHandler()
    {
        Application.logMessageReceived += _OnLogCallbackHandler;//注册日志回调方法
        AppDomain.CurrentDomain.UnhandledException += _OnUncaughtExceptionHandler;//注册线程异常回调方法
        // Set only after both subscriptions exist; any event that arrives before this point is
        // ignored by the handlers.
        _isInitialized = true;
        Log.D("Register the log callback in Unity " + Application.unityVersion);
    }

    // 上报日志回调GameObject
    private static void _OnLogCallbackHandler(string condition, string stackTrace, LogType type)
    {
        if (!IsInitialized)
        {
            return;
        }
        // Only LogType.Exception entries pass, so errors, warnings and asserts logged through
        // Debug are not reported from here.
        if (LogType.Exception != type)
        {
            return;
        }
        // name is passed as null so the overload takes the type from the message, or falls back to
        // "UnityException".
        _HandleException(type, null, condition, stackTrace);
    }
    // 上报线程上未处理异常
    private static void _OnUncaughtExceptionHandler(System.Object sender, UnhandledExceptionEventArgs eventArgs)
    {
        // ExceptionObject can be any object, and only Exception instances go on to be reported.
        if (null == eventArgs || null == eventArgs.ExceptionObject)
        {
            return;
        }
        try
        {
            if (!(eventArgs.ExceptionObject is Exception))
            {
                return;
            }
        }
        catch
        {
            return;
        }
        if (!IsInitialized)
        {
            return;
        }
        _HandleException(eventArgs.ExceptionObject as Exception);
    }
    // 处理单个异常
    private static void _HandleException(System.Exception e, string message = null)
    {
        // Builds the reason from e.Message and the trace from the exception's own frames via
        // reflection, not from any text Unity logged.
        if (null == e)
        {
            return;
        }
        if (!IsInitialized)
        {
            return;
        }
        string name = e.GetType().Name;//异常类型
        string reason = e.Message;//异常原因
        if (!string.IsNullOrEmpty(message))
        {
            // Example: Message "Index out of range" with message "slot 3" gives "Index out of
            // range", a newline, then "***slot 3".
            reason = reason + Environment.NewLine + "***" + message;
        }
        //获取调用堆栈
        System.Text.StringBuilder traceBuilder = new System.Text.StringBuilder("");
        // Passing true asks for file and line info; without debug symbols GetFileName gives
        // nothing and the "(at …)" part is left out.
        System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace(e, true);
        int frameCount = trace.FrameCount;
        for (int i = 0; i < frameCount; i++)
        {
            System.Diagnostics.StackFrame frame = trace.GetFrame(i);
            System.Type declaringType = frame.GetMethod().DeclaringType;
            if (null != declaringType)
            {
                // Produces lines such as "Player.Move (Vector3 dir, Single speed) (at
                // /Assets/Player.cs:42)", using short type names without namespaces.
                traceBuilder.AppendFormat("{0}.{1}", declaringType.Name, frame.GetMethod().Name);
            }
            System.Reflection.ParameterInfo[] methodParams = frame.GetMethod().GetParameters();
            if (0 == methodParams.Length)
            {
                traceBuilder.Append(" () ");
            }
            else
            {
                traceBuilder.Append(" (");
                int paramCount = methodParams.Length;
                System.Reflection.ParameterInfo param = null;
                for (int j = 0; j < paramCount; j++)
                {
                    param = methodParams[j];
                    traceBuilder.AppendFormat("{0} {1}", param.ParameterType.Name, param.Name);
                    if (j != (paramCount - 1))
                    {
                        traceBuilder.Append(", ");
                    }
                }
                param = null;
                traceBuilder.Append(") ");
            }
            string fileName = frame.GetFileName();
            // Frames with no file name, or the name "unknown", get only the method part.
            if (!string.IsNullOrEmpty(fileName) && !(fileName.ToLower().Equals("unknown")))
            {
                fileName = fileName.Replace("\\", "/");  //统一替换反斜杠为斜杠（兼容win和os）
                // Cuts the path down to its assets folder: "C:/Proj/Assets/A.cs" has "/assets/" at
                // index 7, so it becomes "/Assets/A.cs". A match at index 0 leaves the path as it
                // is.
                int pos = fileName.ToLower().IndexOf("/assets/", StringComparison.OrdinalIgnoreCase);
                if (pos < 0)
                { pos = fileName.ToLower().IndexOf("assets/", StringComparison.OrdinalIgnoreCase); }
                if (pos > 0)
                { fileName = fileName.Substring(pos); }
                traceBuilder.AppendFormat("(at {0}:{1})", fileName, frame.GetFileLineNumber());
            }
            // One frame per line, because ReportException later splits the trace on '\n'.
            traceBuilder.AppendLine();
        }
        string stackTrace = traceBuilder.ToString();
        ReportException(name, reason, stackTrace);
    }
    // 处理Log上报的异常
    private static void _HandleException(LogType logLevel, string name, string message, string stackTrace)
    {
        // Turns a logged message into an error type and message. Parsed trace parts are added to
        // the end of the given stackTrace.
        if (!IsInitialized)
        {
            return;
        }
        string errorType = null;
        string errorMessage = null;
        if (!string.IsNullOrEmpty(message))
        {
            try
            {
                // Message form "Type: text". Example: "NullReferenceException: Object reference
                // not set" gives type "NullReferenceException". Singleline lets the message group
                // cover several lines.
                if (LogType.Exception == logLevel && message.Contains("Exception"))//@Handle Android
                {
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^(?<errorType>\S+):\s*(?<errorMessage>.*)", System.Text.RegularExpressions.RegexOptions.Singleline);
                    System.Text.RegularExpressions.Match match = regex.Match(message);
                    if (match.Success)
                    {
                        errorType = match.Groups["errorType"].Value.Trim();
                        errorMessage = match.Groups["errorMessage"].Value.Trim();
                    }
                }
                else if (logLevel == LogType.Error
                        && message.StartsWith("Unhandled Exception:"))//@Handle iOS
                {
                    // Example: "Unhandled Exception: System.ArgumentException: bad at A.B () at
                    // C.D ()" gives type "ArgumentException" (namespace removed), message "bad",
                    // and the lines "A.B ()" and "C.D ()" added to the trace.
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^Unhandled\s+Exception:\s*(?<exceptionName>\S+):\s*(?<exceptionDetail>.*)", System.Text.RegularExpressions.RegexOptions.Singleline);
                    System.Text.RegularExpressions.Match match = regex.Match(message);
                    if (match.Success)
                    {
                        string exceptionName = match.Groups["exceptionName"].Value.Trim();
                        string exceptionDetail = match.Groups["exceptionDetail"].Value.Trim();
                        int pos = exceptionName.LastIndexOf(".", StringComparison.OrdinalIgnoreCase);
                        if (pos > 0 && pos != exceptionName.Length)
                        {
                            errorType = exceptionName.Substring(pos + 1);
                        }
                        else
                        {
                            errorType = exceptionName;
                        }

                        pos = exceptionDetail.IndexOf(" at ", StringComparison.OrdinalIgnoreCase);
                        if (pos > 0)
                        {
                            errorMessage = exceptionDetail.Substring(0, pos);
                            string _stackTrace = exceptionDetail.Substring(pos + 3).Replace(" at ", "\n").Replace("in <filename unknown>:0", "").Replace("[0x00000]", "");
                            stackTrace = string.Format("{0}\n{1}", stackTrace, _stackTrace.Trim());
                        }
                        else
                        {
                            errorMessage = exceptionDetail;
                        }

                        //for xLua error(处理Lua自定义Error及栈中无Error信息，追加到报错原因中)
                        if (errorType.Equals("LuaScriptException") && exceptionDetail.Contains(".lua") && exceptionDetail.Contains("stack traceback:"))
                        {
                            pos = exceptionDetail.IndexOf("stack traceback:", StringComparison.OrdinalIgnoreCase);
                            if (pos > 0)
                            {
                                errorMessage = exceptionDetail.Substring(0, pos);
                                string _luastackTrace = exceptionDetail.Substring(pos + 16).Replace(" [", " \n[");
                                stackTrace = string.Format("{0}\n{1}", stackTrace, _luastackTrace.Trim());
                            }
                        }
                    }
                }
            }
            catch
            { }
            // If parsing threw or matched nothing, the raw message is used as the reason.
            if (string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = message;
            }
        }

        // An explicit name takes priority over the parsed type, and "Unity" plus the log level is
        // used only when neither exists.
        if (string.IsNullOrEmpty(name))
        {
            if (string.IsNullOrEmpty(errorType))
            {
                errorType = string.Format("Unity{0}", logLevel.ToString());
            }
        }
        else
        {
            errorType = name;
        }

        ReportException(errorType, errorMessage, stackTrace);
    }

    /// <summary>
    /// 异常上报
    /// </summary>
    /// <param name="name">异常名称</param>
    /// <param name="reason">异常原因</param>
    /// <param name="stackTrace">堆栈信息</param>
    /// <param name="appendExt">可选::你可以根据需求追加内容，请注意不可与已有字段重复</param>
    public static void ReportException(string name, string reason, string stackTrace, Dictionary<string, object> appendExt = null)
    {
        // Reports without a name are dropped, with nothing sent.
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        if (string.IsNullOrEmpty(stackTrace))
        {
            // An empty trace is replaced by the current call stack, which is the reporting code's
            // stack, not the exception's.
            stackTrace = StackTraceUtility.ExtractStackTrace();
        }

        // Stays empty when the trace ends up as "Empty".
        string lastFrame = string.Empty;
        if (string.IsNullOrEmpty(stackTrace))
        {
            stackTrace = "Empty";
        }
        else
        {
            try
            {
                string[] frames = stackTrace.Split('\n');
                if (frames != null && frames.Length > 0)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    // lastFrame is the first raw line, taken before trimming and filtering, so it
                    // can be blank or hold a frame that is filtered out below.
                    lastFrame = frames[0];
                    string frame = null;
                    int length = frames.Length;
                    for (int i = 0; i < length; i++)
                    {
                        frame = frames[i];
                        if (string.IsNullOrEmpty(frame) || string.IsNullOrEmpty(frame.Trim()))
                        {
                            continue;
                        }
                        frame = frame.Trim();
                        //去除无用信息
                        if (frame.StartsWith("System.Collections.Generic.") || frame.StartsWith("ShimEnumerator")
                            || frame.Contains("..ctor"))
                        {
                            continue;
                        }
                        // Example: "Foo:Bar () (at C:/p/Assets/x.cs:10)" becomes "Foo.Bar () (at
                        // /Assets/x.cs:10)". Colons before "(at" turn into dots, and the path
                        // keeps its line-number colon. Frames without both markers have every
                        // colon replaced.
                        int atIndex = frame.ToLower().IndexOf("(at", StringComparison.OrdinalIgnoreCase);
                        int assetsIndex = frame.ToLower().IndexOf("/assets/", StringComparison.OrdinalIgnoreCase);
                        if (atIndex > 0 && assetsIndex > 0)
                        {
                            sb.AppendFormat("{0}(at {1}",
                                frame.Substring(0, atIndex).Replace(":", "."),
                                frame.Substring(assetsIndex));
                        }
                        else
                        {
                            sb.Append(frame.Replace(":", "."));
                        }
                        sb.AppendLine();
                    }

                    stackTrace = sb.ToString();
                }
            }
            catch
            {}
        }

        // Built-in ext fields. The SDK version here must match the tag set in Init.
        Dictionary<string, object> ext = new Dictionary<string, object>()
        {
            { LastFrame, lastFrame },
            { UnitySdkVersion, "2.4.4.3" }
        };
        if (null != appendExt && appendExt.Count > 0)
        {
            // Caller entries are added only when their keys are not already built in, so built-in
            // fields cannot be overwritten.
            var appendExt2 = appendExt.Where(pair => !ext.ContainsKey(pair.Key));
            foreach (var entry in appendExt2)
            {
                ext.Add(entry.Key, entry.Value);
            }
        }
        LGApmService.Instance.ReportException(name, reason, stackTrace, ext);
    }

    private static bool IsInitialized
    {
        get
        {
            return _isInitialized;
        }
    }
}
