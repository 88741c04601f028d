// Stands in for the JScript .NET runtime (Microsoft.JScript.dll of the .NET Framework), which Mono does not ship:
// only the members that src/pdfind calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Microsoft.JScript.Vsa;

namespace Microsoft.JScript.Vsa {
    public class VsaEngine {
        Stack<object> scriptObjects = new Stack<object>();

        public static GlobalScope CreateEngineAndGetGlobalScope(bool fast, string[] assemblyNames) {
            return new GlobalScope(null, new VsaEngine());
        }

        public void PushScriptObject(object scriptObject) {
            scriptObjects.Push(scriptObject);
        }

        public object PopScriptObject() {
            return scriptObjects.Pop();
        }

        public object ScriptObjectStackTop() {
            return scriptObjects.Peek();
        }
    }
}

namespace Microsoft.JScript {
    public interface IActivationObject {
        object GetDefaultThisObject();
    }

    public class GlobalScope : IActivationObject {
        public VsaEngine engine;

        public GlobalScope(GlobalScope parent, VsaEngine engine) {
            this.engine = engine;
        }

        public object GetDefaultThisObject() {
            return this;
        }
    }

    public class ScriptFunction {
        public MethodInfo method;
    }

    public class JSLocalField {
        public JSLocalField(string name, RuntimeTypeHandle type, int slotNumber) {}
    }

    public class FunctionDeclaration {
        public static ScriptFunction JScriptFunctionDeclaration(RuntimeTypeHandle handle, string name, string methodName, string[] formalParameters,
                JSLocalField[] fields, bool mustSaveStackLocals, bool hasArgumentsObject, string text, object declaringObject, VsaEngine engine) {
            ScriptFunction function = new ScriptFunction();
            function.method = Type.GetTypeFromHandle(handle).GetMethod(methodName);
            return function;
        }
    }

    [Flags]
    public enum JSFunctionAttributeEnum { HasThisObject = 1, HasEngine = 2 }

    public class JSFunctionAttribute : Attribute {
        public JSFunctionAttribute(JSFunctionAttributeEnum value) {}
    }

    public enum JSToken { Minus, LessThan }

    public class StringObject {
        string value;

        public StringObject(string value) {
            this.value = value;
        }

        public ArrayObject split(string separator) {
            return new ArrayObject(value.Split(new string[]{separator}, StringSplitOptions.None));
        }
    }

    public class ArrayObject {
        object[] elements;

        public ArrayObject(object[] elements) {
            this.elements = elements;
        }

        public double length {
            get { return elements.Length; }
        }
    }

    public class LateBinding {
        string name;
        public object obj;

        public LateBinding(string name) {
            this.name = name;
        }

        public object Call(object[] arguments, bool construct, bool brackets, VsaEngine engine) {
            // Calls the named method on obj by plain .NET reflection, ignoring construct, brackets
            // and engine.
            return obj.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, obj, arguments);
        }

        public object GetNonMissingValue() {
            return obj.GetType().InvokeMember(name, BindingFlags.GetProperty, null, obj, null);
        }
    }

    public class NumericBinary {
        JSToken operatorTok;

        public NumericBinary(int operatorTok) {
            this.operatorTok = (JSToken)operatorTok;
        }

        public object EvaluateNumericBinary(object v1, object v2) {
            // Only subtraction is handled and any other operator throws, where JScript's
            // NumericBinary also evaluates the other numeric operators.
            if (operatorTok != JSToken.Minus)
                throw new NotSupportedException(operatorTok.ToString());
            return System.Convert.ToDouble(v1) - System.Convert.ToDouble(v2);
        }
    }

    public class Relational {
        public Relational(int operatorTok) {}

        public double EvaluateRelational(object v1, object v2) {
            return System.Convert.ToDouble(v1) - System.Convert.ToDouble(v2);
        }
    }

    public class Convert {
        public static object ToObject(object value, VsaEngine engine) {
            return value is string ? new StringObject((string)value) : value;
        }

        public static bool ToBoolean(object value, bool explicitConversion) {
            // explicitConversion is ignored and System.Convert rules apply, so a string other than
            // True or False throws, where JScript makes any non-empty string true.
            return System.Convert.ToBoolean(value);
        }

        public static string ToString(object value, bool explicitOK) {
            if (value is bool)
                return (bool)value ? "true" : "false";
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    public class ScriptStream {
        public static void WriteLine(string str) {
            Console.WriteLine(str);
        }
    }

    public class ActiveXObjectConstructor {
        public object CreateInstance(params object[] args) {
            // Treats the ProgID as a .NET type name and throws if no such type loads, where
            // JScript creates a COM object from it.
            return Activator.CreateInstance(Type.GetType((string)args[0], true));
        }
    }

    public class GlobalObject {
        public static ActiveXObjectConstructor ActiveXObject = new ActiveXObjectConstructor();
    }
}
