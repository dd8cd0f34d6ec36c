// 替身：Mono.Android 的 Android.Runtime（Java 对象接口、绑定用的特性、JNIEnv 的调用面）
using System;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        nint Handle { get; }
    }

    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) : this(name) { Signature = signature; }
        public string Name { get; }
        public string Signature { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject => (TResult)instance;
    }

    /// <summary>资源编号已写在各 Resource 类中，无须更新</summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    public struct JValue
    {
        public JValue(nint handle) { Handle = handle; }
        public JValue(IJavaObject value) { Handle = value?.Handle ?? 0; }
        public nint Handle { get; }
    }

    /// <summary>
    /// 003 的生成绑定经由这些调用到达 Java 库；按名称把类、方法与静态字段解析到 stubs/ 中登记的 C# 类见 issue 6。
    /// 此前每个调用都报告没有这样的 Java 类。
    /// </summary>
    public static unsafe class JNIEnv
    {
        static Exception NoClass(string name) => new InvalidOperationException("JNI: no Java class " + name);
        public static nint FindClass(string classname, ref nint cachedJniClassHandle) => throw NoClass(classname);
        public static nint GetMethodID(nint kls, string name, string signature) => throw NoClass(name);
        public static nint GetStaticMethodID(nint jclass, string name, string sig) => throw NoClass(name);
        public static nint GetStaticFieldID(nint jclass, string name, string sig) => throw NoClass(name);
        public static nint GetStaticObjectField(nint jclass, nint jfieldID) => throw NoClass("");
        public static nint CallObjectMethod(nint jobject, nint jmethod) => throw NoClass("");
        public static nint CallStaticObjectMethod(nint jclass, nint jmethod) => throw NoClass("");
        public static nint CallStaticObjectMethod(nint jclass, nint jmethod, JValue* parms) => throw NoClass("");
        public static void CallStaticVoidMethod(nint jclass, nint jmethod, JValue* parms) => throw NoClass("");
        public static nint StartCreateInstance(Type type, string jniCtorSignature, params JValue[] args) => throw NoClass(type.Name);
        public static nint StartCreateInstance(nint jclass, nint constructorId, params JValue[] args) => throw NoClass("");
        public static void FinishCreateInstance(nint instance, string jniCtorSignature, params JValue[] args) => throw NoClass("");
        public static void FinishCreateInstance(nint instance, nint jclass, nint constructorId, params JValue[] args) => throw NoClass("");
        public static nint NewString(string text) => throw NoClass("java/lang/String");
        public static string GetString(nint value, JniHandleOwnership transfer) => throw NoClass("java/lang/String");
        public static void DeleteLocalRef(nint jobject) { }
        public static Array GetArray(nint array_ptr, JniHandleOwnership transfer, Type element_type) => throw NoClass(element_type.Name);
        internal static T GetObject<T>(nint handle) where T : class, IJavaObject => throw NoClass(typeof(T).Name);
    }
}
