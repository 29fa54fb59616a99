/*
 * Writes text files, creating any missing folders first; the output is UTF-8 without a byte-order
 * mark.
 */
using System.IO;
using System.Text;

/// <summary>
/// 文件工具
/// </summary>
public static class FileUtils
{
    /// <summary>
    /// 写文件（UTF-8），目录不存在时先建目录，已有文件被覆盖
    /// </summary>
    public static void writeFile(string path, string content)
    {
        string dir = Path.GetDirectoryName(path);
        // A bare file name has an empty directory part, so no folder is created for it.
        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        File.WriteAllText(path, content, new UTF8Encoding(false));
    }
}
