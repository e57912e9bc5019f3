/*
 * Reads and writes key=value lines grouped under section headers. Each call loads all lines,
 * locates the key with FindKey, and on write replaces, inserts or appends the entry before writing
 * the whole file back. Nothing is cached between calls, and section and key names compare
 * case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ValroZo.Helper
{
    /// <summary>
    /// INI 文件读写：[节] 下的 键=值，写入时保留其他键和行
    /// </summary>
    public class IniFile
    {
        private readonly string _path;

        public IniFile(string path)
        {
            _path = path;
        }

        private List<string> ReadLines()
        {
            // A missing file reads as empty, so reads return the default and the first write
            // creates the file.
            return File.Exists(_path) ? new List<string>(File.ReadAllLines(_path, Encoding.UTF8)) : new List<string>();
        }

        private static bool IsSection(string line, string section)
        {
            return line.Trim().Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 找到节内键所在行，返回 -1 表示没有；end 为该节最后一个非空行之后的位置（没有该节时为 -1）
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int end)
        {
            end = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    // The scan stops at the next header after the target section, so only the
                    // first section with a matching name is searched.
                    if (inSection) break;
                    inSection = IsSection(line, section);
                    if (inSection) end = i + 1;
                    continue;
                }
                if (!inSection) continue;
                // end moves past each non-blank line, so a new key goes right after the last entry
                // and ahead of the blank lines that separate sections.
                if (line.Length > 0) end = i + 1;
                int eq = line.IndexOf('=');
                // Requiring eq > 0 skips lines with no '=' and lines that start with '='.
                if (eq > 0 && line.Substring(0, eq).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public string IniReadValue(string section, string key, string defaultValue)
        {
            List<string> lines = ReadLines();
            int end;
            int index = FindKey(lines, section, key, out end);
            if (index < 0) return defaultValue;
            string line = lines[index];
            // Everything after the first '=' is returned, so a value may itself contain '='.
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        public void IniWriteValue(string section, string key, object value)
        {
            List<string> lines = ReadLines();
            int end;
            int index = FindKey(lines, section, key, out end);
            string entry = key + "=" + value;
            if (index >= 0)
                lines[index] = entry;
            else if (end >= 0)
                lines.Insert(end, entry);
            else
            {
                // If the section does not exist, a new header and the entry are appended at the
                // end of the file.
                lines.Add("[" + section + "]");
                lines.Add(entry);
            }
            File.WriteAllLines(_path, lines.ToArray(), new UTF8Encoding(false));
        }
    }
}
