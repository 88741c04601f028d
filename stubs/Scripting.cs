// Stands in for the Windows Script Runtime's COM object Scripting.FileSystemObject: only the members that
// src/pdfind calls, on this machine's file system, speaking Windows paths with \ between folders.
using System.IO;

namespace Scripting {
    public class FileSystemObject {
        public string GetAbsolutePathName(string path) {
            // A drive letter such as C: becomes a relative folder here, unlike Windows.
            return Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar)).Replace(Path.DirectorySeparatorChar, '\\');
        }

        public bool FileExists(string path) {
            return File.Exists(path.Replace('\\', Path.DirectorySeparatorChar));
        }
    }
}
