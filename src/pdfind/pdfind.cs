/*
 * Starts a script engine and runs the version-file search inside a new global scope.
 */
using Microsoft.JScript;

public class Program {
    public static void Main(string[] arguments) {
        GlobalScope globalScope = Microsoft.JScript.Vsa.VsaEngine.CreateEngineAndGetGlobalScope(true, new System.String[] {
            "mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"});
        FindVersionGlobals global = new FindVersionGlobals(globalScope);
        // Pushing makes this scope the stack top that the script methods read.
        globalScope.engine.PushScriptObject(global);
        global.Run();
        globalScope.engine.PopScriptObject();
        }
    }
