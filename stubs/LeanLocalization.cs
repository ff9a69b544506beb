// Stand-in for Lean Localization (Lean.Localization). This project ships no phrase table, so a
// phrase's text is its name, which is the English text.
namespace Lean.Localization
{
    public class LeanLocalization
    {
        public static string GetTranslationText(string name) => name;
    }
}
