// 替身：Mono.Android 的 Android.Runtime（Java 对象接口、绑定用的特性、JNIEnv 的调用面）
using System;
using System.Collections.Generic;
using System.Reflection;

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
        /// <summary>
        /// A plain C# cast that throws InvalidCastException; Mono.Android's JavaCast checks the
        /// Java-side type and may create a new wrapper.
        /// </summary>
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
        /// <summary>托管一侧创建、还没有 Java 句柄的对象（如 Context）以它自身交给 JNI</summary>
        public JValue(IJavaObject value) { Handle = value == null ? 0 : value.Handle != 0 ? value.Handle : JNIEnv.ToHandle(value); }
        public nint Handle { get; }
    }

    /// <summary>
    /// 003 的生成绑定经由这些调用到达 Java 库。Java 一侧的类是 stubs/ 中以 Java 全名声明的 C# 类
    /// （com/x/Y 即本程序集中的 com.x.Y），方法与静态字段按名字解析为它的公有成员，参数与返回值按句柄传递。
    /// 类、方法、字段与对象的句柄都是 objects 表中的编号：同一对象同一编号，DeleteLocalRef 把它从表中去掉。
    /// </summary>
    public static unsafe class JNIEnv
    {
        static readonly Dictionary<nint, object> objects = new Dictionary<nint, object>();
        static readonly Dictionary<object, nint> handles = new Dictionary<object, nint>(ReferenceEqualityComparer.Instance);
        static nint lastHandle;

        internal static nint ToHandle(object value)
        {
            lock (objects)
            {
                if (value == null) return 0;
                if (!handles.TryGetValue(value, out var handle))
                    objects[handles[value] = handle = ++lastHandle] = value;
                return handle;
            }
        }

        static object FromHandle(nint handle) { lock (objects) return handle == 0 ? null : objects[handle]; }

        static Exception NoClass(string name) => new InvalidOperationException("JNI: no Java class " + name);
        public static nint FindClass(string classname, ref nint cachedJniClassHandle) => cachedJniClassHandle != 0 ? cachedJniClassHandle
            : cachedJniClassHandle = ToHandle(typeof(JNIEnv).Assembly.GetType(classname.Replace('/', '.')) ?? throw NoClass(classname));
        /// <summary>
        /// The JNI signature is ignored and the method is found by name alone, so an overloaded
        /// name makes Type.GetMethod throw AmbiguousMatchException.
        /// </summary>
        public static nint GetMethodID(nint kls, string name, string signature) => Method(kls, name, BindingFlags.Instance);
        public static nint GetStaticMethodID(nint jclass, string name, string sig) => Method(jclass, name, BindingFlags.Static);
        public static nint GetStaticFieldID(nint jclass, string name, string sig) =>
            ToHandle(((Type)FromHandle(jclass)).GetField(name, BindingFlags.Public | BindingFlags.Static) ?? throw new InvalidOperationException("JNI: no Java field " + name));
        public static nint GetStaticObjectField(nint jclass, nint jfieldID) => ToHandle(((FieldInfo)FromHandle(jfieldID)).GetValue(null));
        public static nint CallObjectMethod(nint jobject, nint jmethod) => ToHandle(Call(jobject, jmethod, null));
        public static nint CallStaticObjectMethod(nint jclass, nint jmethod) => ToHandle(Call(0, jmethod, null));
        public static nint CallStaticObjectMethod(nint jclass, nint jmethod, JValue* parms) => ToHandle(Call(0, jmethod, parms));
        public static void CallStaticVoidMethod(nint jclass, nint jmethod, JValue* parms) => Call(0, jmethod, parms);
        /// <summary>
        /// None of the instance-creation calls creates anything: each overload throws.
        /// </summary>
        public static nint StartCreateInstance(Type type, string jniCtorSignature, params JValue[] args) => throw NoClass(type.Name);
        public static nint StartCreateInstance(nint jclass, nint constructorId, params JValue[] args) => throw NoClass("");
        public static void FinishCreateInstance(nint instance, string jniCtorSignature, params JValue[] args) => throw NoClass("");
        public static void FinishCreateInstance(nint instance, nint jclass, nint constructorId, params JValue[] args) => throw NoClass("");
        public static nint NewString(string text) => ToHandle(new Java.Lang.String(text));

        public static string GetString(nint value, JniHandleOwnership transfer)
        {
            var text = FromHandle(value)?.ToString();
            if (transfer == JniHandleOwnership.TransferLocalRef) DeleteLocalRef(value);
            return text;
        }

        /// <summary>
        /// One number stands for every reference to an object, so deleting it drops the object for
        /// all holders, including class handles cached by FindClass, unlike separate JNI local
        /// references.
        /// </summary>
        public static void DeleteLocalRef(nint jobject) { lock (objects) if (objects.Remove(jobject, out var value)) handles.Remove(value); }
        public static Array GetArray(nint array_ptr, JniHandleOwnership transfer, Type element_type) => throw NoClass(element_type.Name);

        /// <summary>Java 对象的托管包装：以类型的 (句柄, 所有权) 构造函数创建</summary>
        internal static T GetObject<T>(nint handle, JniHandleOwnership transfer) where T : class, IJavaObject => handle == 0 ? null
            : (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, transfer }, null);

        static nint Method(nint jclass, string name, BindingFlags binding) =>
            ToHandle(((Type)FromHandle(jclass)).GetMethod(name, binding | BindingFlags.Public) ?? throw new InvalidOperationException("JNI: no Java method " + name));

        /// <summary>调用方法：参数个数取自方法本身，每个 JValue 的句柄换回它的对象</summary>
        static object Call(nint jobject, nint jmethod, JValue* parms)
        {
            var method = (MethodInfo)FromHandle(jmethod);
            var args = new object[method.GetParameters().Length];
            for (int i = 0; i < args.Length; i++) args[i] = FromHandle(parms[i].Handle);
            return method.Invoke(FromHandle(jobject), BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
