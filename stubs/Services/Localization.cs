// Small working replacement of the third-party localization asset (Assets.SimpleLocalization), which
// no registry serves: Read loads the game's table NAME.csv (a header "Key,Language..." and a row a
// key) from beside the built game; Language picks its column; Localize looks a key up.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Assets.SimpleLocalization
{
    public static class LocalizationManager
    {
        static readonly Dictionary<string, Dictionary<string, string>> table = new Dictionary<string, Dictionary<string, string>>();

        public static string Language { get; set; } = "English";

        public static void Read(string path = "Localization")
        {
            table.Clear();
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, path + ".csv"));
            string[] languages = Split(lines[0]);
            foreach (string line in lines.Skip(1).Where(l => l.Length > 0))
            {
                string[] cells = Split(line);
                for (int i = 1; i < languages.Length && i < cells.Length; i++)
                {
                    if (!table.ContainsKey(languages[i])) table[languages[i]] = new Dictionary<string, string>();
                    table[languages[i]][cells[0]] = cells[i];
                }
            }
        }

        // A missing key shows as the key itself.
        public static string Localize(string localizationKey) =>
            table.TryGetValue(Language, out var texts) && texts.TryGetValue(localizationKey, out var text) ? text : localizationKey;

        // Cells are separated by commas; a cell in double quotes may hold commas and doubled quotes.
        static string[] Split(string line)
        {
            var cells = new List<string>();
            var cell = new System.Text.StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
                else if (c == '"') quoted = !quoted;
                else if (c == ',' && !quoted) { cells.Add(cell.ToString()); cell.Clear(); }
                else cell.Append(c);
            }
            cells.Add(cell.ToString());
            return cells.ToArray();
        }
    }
}
