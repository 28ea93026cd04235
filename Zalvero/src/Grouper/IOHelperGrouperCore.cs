/*
 * Deletes a file when given a non-empty name of an existing file. Missing names, missing files and
 * any delete exception are silently ignored.
 */
using System.IO;

namespace Zalvero.Grouper
{
    public static class IOHelperGrouperCore
    {
        public static void RemoveFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName)) return;

            try
            {
                File.Delete(fileName);
            }
            catch (System.Exception)
            {
                // ignore
            }
        }
    }
}
