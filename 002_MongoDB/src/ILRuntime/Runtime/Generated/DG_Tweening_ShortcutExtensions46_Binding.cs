/*
 * Redirects four DOTween shortcut extension methods on UI Text and Image (DOText, two DOFade
 * overloads and DOColor) to four stubs. Each method is found by name plus exact parameter types.
 */
using System;
using System.Reflection;
namespace ILRuntime.Runtime.Generated
{
    unsafe partial class DG_Tweening_ShortcutExtensions46_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(DG.Tweening.ShortcutExtensions46);
            // All six parameters are listed even though callers may omit some. C# fills optional
            // arguments at the call site, so the method keeps its full signature.
            args = new Type[]{typeof(UnityEngine.UI.Text), typeof(System.String), typeof(System.Single), typeof(System.Boolean), typeof(DG.Tweening.ScrambleMode), typeof(System.String)};
            method = type.GetMethod("DOText", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, DOText_0);

            args = new Type[]{typeof(UnityEngine.UI.Image), typeof(System.Single), typeof(System.Single)};
            method = type.GetMethod("DOFade", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, DOFade_1);

            // This has the same name as the Image overload above and differs only in its Text
            // target, so it maps to a separate stub.
            args = new Type[]{typeof(UnityEngine.UI.Text), typeof(System.Single), typeof(System.Single)};
            method = type.GetMethod("DOFade", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, DOFade_2);

            args = new Type[]{typeof(UnityEngine.UI.Image), typeof(UnityEngine.Color), typeof(System.Single)};
            method = type.GetMethod("DOColor", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, DOColor_3);

        }
    }
}
