/*
 * Appends a forward slash to a directory name only when the name does not already end with one.
 */
namespace Moonlit.Text;

public static class FileSystemNameHelper
{
    /// <summary>
    /// 确保路径最后是个"/"
    /// </summary>
    /// <param name="dir_name">目录名称</param>
    /// <returns>格式化后的目录名称</returns>
    public static string CompleteDirectoryName(string dir_name)
    {
        // Only '/' is checked, so a name ending in a backslash still gets '/' added, and an empty
        // name becomes "/".
        if (!dir_name.EndsWith("/"))
        {
            return dir_name + "/";
        }
        return dir_name;
    }
}
