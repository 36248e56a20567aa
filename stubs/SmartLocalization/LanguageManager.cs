// Stand-in for the SmartLocalization plug-in's LanguageManager: each language's texts come from
// Idiomas/<code>.txt beside the program, one "key=value" a line; Spanish is the default.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SmartLocalization
{
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    public class LanguageManager
    {
        static LanguageManager instance;
        Dictionary<string, string> texts;

        public event ChangeLanguageEventHandler OnChangeLanguage;

        public static LanguageManager Instance => instance ??= new LanguageManager { texts = Load("es") };
        public static bool HasInstance => instance != null;

        public string GetTextValue(string key) => texts.GetValueOrDefault(key);

        public void ChangeLanguage(string languageCode)
        {
            texts = Load(languageCode);
            OnChangeLanguage?.Invoke(this);
        }

        static Dictionary<string, string> Load(string code) =>
            File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Idiomas", code + ".txt"))
                .Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => p[1].Trim());
    }
}
