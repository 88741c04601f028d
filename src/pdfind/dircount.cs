/*
 * Searches the working directory and its ancestors for a .ruby-version file, then writes the path
 * it finds, or false, to the script output. Run first registers both script functions with their
 * source text. It then calls find_version_file once, taking the default this object from the
 * engine's current script scope. find_version_file gets the absolute current path and asks
 * dircount how many backslashes it has. It then tests that many levels by appending a parent step
 * each time. dircount both prints and returns its count, so each call adds a line of output.
 */
using System;
using Microsoft.JScript;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.JScript.Vsa;
[assembly:AssemblyVersion("0.0.0.0")]

[CompilerGlobalScope()]
public class
FindVersionGlobals : GlobalScope
{
/// <summary>
/// These fields hold the function objects that Run builds; the static methods below call each other
/// directly, not through these fields.
/// </summary>
public static ScriptFunction DirCountFunction;

public static ScriptFunction FindVersionFileFunction;

public FindVersionGlobals(GlobalScope parent) : base (parent, parent.engine){}

public object Run()
{
DirCountFunction = FunctionDeclaration.JScriptFunctionDeclaration(typeof(FindVersionGlobals).TypeHandle, "dircount", "dircount", new string[]{"dir"},
    new JSLocalField[]{
        new JSLocalField("dir", typeof(object).TypeHandle, 0),
        new JSLocalField("return value", typeof(object).TypeHandle, 1)},
    false, false,
    "function dircount(dir) {\r\n    print(dir.split(\"\\\\\").length - 1);\r\n    return dir.split(\"\\\\\").length - 1;\r\n}",
    null, engine);
FindVersionFileFunction = FunctionDeclaration.JScriptFunctionDeclaration(typeof(FindVersionGlobals).TypeHandle, "find_version_file", "find_version_file", new string[0],
    new JSLocalField[]{
        new JSLocalField("fso", typeof(object).TypeHandle, 0),
        new JSLocalField("start", typeof(string).TypeHandle, 1),
        new JSLocalField("cd", typeof(object).TypeHandle, 2),
        new JSLocalField("count", typeof(object).TypeHandle, 3),
        new JSLocalField("i", typeof(double).TypeHandle, 4),
        new JSLocalField("return value", typeof(object).TypeHandle, 5)},
    false, false,
    "function find_version_file() {\r\n    var fso = new ActiveXObject(\"Scripting.FileSystemObject\");\r\n    var start = \".\";\r\n    var cd = fso.GetAbsolutePathName(\".\");\r\n    print(cd);\r\n    var count = dircount(cd);\r\n    for (var i=0; i<count; i++){\r\n        if (fso.FileExists(cd + \"\\\\.ruby-version\")){\r\n            return cd + \"\\\\.ruby-version\";\r\n        } \r\n        cd = cd + \"\\\\..\";\r\n    }\r\n    dircount(cd);\r\n    return false;\r\n}",
    null, engine);
// The engine's top script object must be this scope, as pushed by Main, to supply the default
// this; the result prints either as the found path or as false.
ScriptStream.WriteLine(Microsoft.JScript.Convert.ToString(find_version_file(((IActivationObject)engine.ScriptObjectStackTop()).GetDefaultThisObject(), engine), true));
return null;}

[JSFunctionAttribute(JSFunctionAttributeEnum.HasThisObject | JSFunctionAttributeEnum.HasEngine)]public static
 System.Object
dircount(System.Object _this, VsaEngine engine, System.Object dir)
{
// Counts separators as parts minus one: "C:\a\b" splits into three parts and gives 2, and a path
// with no backslash gives 0. This first pass only writes the count.
LateBinding printSplit = new LateBinding("split");
LateBinding printLength = new LateBinding("length");
NumericBinary printMinus = new NumericBinary((int)JSToken.Minus);
printSplit.obj = Microsoft.JScript.Convert.ToObject(dir, engine);
printLength.obj = Microsoft.JScript.Convert.ToObject(printSplit.Call(new System.Object []{"\\"} , false , false , engine), engine);
ScriptStream.WriteLine(Microsoft.JScript.Convert.ToString(printMinus.EvaluateNumericBinary(printLength.GetNonMissingValue(), 1), true));

// Repeats the same split to produce the value that is returned.
LateBinding split = new LateBinding("split");
LateBinding length = new LateBinding("length");
NumericBinary minus = new NumericBinary((int)JSToken.Minus);
split.obj = Microsoft.JScript.Convert.ToObject(dir, engine);
length.obj = Microsoft.JScript.Convert.ToObject(split.Call(new System.Object []{"\\"} , false , false , engine), engine);
return minus.EvaluateNumericBinary(length.GetNonMissingValue(), 1);}

[JSFunctionAttribute(JSFunctionAttributeEnum.HasThisObject | JSFunctionAttributeEnum.HasEngine)]public static
 System.Object
find_version_file(System.Object _this, VsaEngine engine)
{
LateBinding getAbsolutePathName = new LateBinding("GetAbsolutePathName");
Relational lessThan = new Relational((int)JSToken.LessThan);
LateBinding fileExists = new LateBinding("FileExists");

System.Object fso = GlobalObject.ActiveXObject.CreateInstance(new System.Object[]{"Scripting.FileSystemObject"});
getAbsolutePathName.obj = Microsoft.JScript.Convert.ToObject(fso, engine);
System.Object cd = getAbsolutePathName.Call(new System.Object []{"."} , false , false , engine) ;
ScriptStream.WriteLine(Microsoft.JScript.Convert.ToString(cd, true));
// The count bounds the loop: for "C:\a\b" it is 2, so the checks cover C:\a\b and C:\a\b\.. and
// then stop.
System.Object count = dircount(((IActivationObject)engine.ScriptObjectStackTop()).GetDefaultThisObject(), engine, cd);
for (double i = 0;; i++ ){
// A relational result below zero means i is less than count under script comparison; any other
// result ends the loop.
if (!(lessThan.EvaluateRelational(i, count) < 0))
break;
fileExists.obj = Microsoft.JScript.Convert.ToObject(fso, engine);
if (Microsoft.JScript.Convert.ToBoolean(fileExists.Call(new System.Object []{Microsoft.JScript.Convert.ToString(cd, true) + "\\.ruby-version"} , false , false , engine), true))
return Microsoft.JScript.Convert.ToString(cd, true) + "\\.ruby-version";
// Moves up one level by appending a parent step instead of trimming the path, so the tested string
// grows on each pass.
cd = Microsoft.JScript.Convert.ToString(cd, true) + "\\..";
}
// Prints the separator count of the final, extended path and discards the returned value.
dircount(((IActivationObject)engine.ScriptObjectStackTop()).GetDefaultThisObject(), engine, cd);
return false;}
}
