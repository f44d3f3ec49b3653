// Stand-in for the ArabicSupport plug-in: joins Arabic letters, then reverses the text for a left-to-right renderer.
using System;
using System.Linq;

namespace ArabicSupport;

public static class ArabicFixer
{
    // In the order of their forms in Arabic Presentation Forms-B, from U+FE80.
    const string letters = "ءآأؤإئابةتثجحخدذرزسشصضطظعغفقكلمنهوىي";
    const string joinNoNext = "آأؤإاةدذرزوى";

    static int Forms(char c) => c == 'ء' ? 1 : letters.IndexOf(c) < 0 ? 0 : joinNoNext.IndexOf(c) < 0 ? 4 : 2;

    public static string Fix(string str)
    {
        char[] shaped = str.ToCharArray();
        for (int i = 0; i < str.Length; i++)
        {
            int forms = Forms(str[i]);
            if (forms == 0)
                continue;
            bool joinsPrevious = forms > 1 && i > 0 && Forms(str[i - 1]) == 4;
            bool joinsNext = forms == 4 && i + 1 < str.Length && Forms(str[i + 1]) > 1;
            int isolated = 0xFE80 + letters.Take(letters.IndexOf(str[i])).Sum(Forms);
            shaped[i] = (char)(isolated + (joinsPrevious ? (joinsNext ? 3 : 1) : (joinsNext ? 2 : 0)));
        }
        Array.Reverse(shaped);
        return new string(shaped);
    }
}
