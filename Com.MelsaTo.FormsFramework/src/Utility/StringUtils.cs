using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Com.MelsaTo.FormsFramework.Utility
{
    public class StringUtils
    {
        public static string WordWrapString(string text, int maxCharWidth, int spacesAfterNewLine)
        {
            StringBuilder builder = new StringBuilder();
            if ((text != null) && (text.Length > 0))
            {
                // Each tab counts as three characters toward the width.
                text = text.Replace("\t", "   ");
                // Each source line is wrapped on its own. The running lineWidth starts again at
                // zero for every line.
                foreach (string line in Regex.Split(text, Environment.NewLine))
                {
                    if (builder.Length > 0)
                    {
                        builder.Append(Environment.NewLine).Append(' ', spacesAfterNewLine);
                    }
                    // Each block is a run of word characters plus any non-word characters after
                    // it (the first also those before it, a line without word characters is one
                    // block). Trailing spaces therefore count toward the width.
                    MatchCollection blocks = Regex.Matches(line, @"\W{0,}\w{1,}(\W){0,}|\W{1,}");
                    int lineWidth = 0;
                    for (int i = 0; i < blocks.Count; i++)
                    {
                        Match match = blocks[i];
                        // Falls letztes Zeichen im Block maxCharWidth übersteigt und der blockstart am zeilenanfang steht,
                        // soll der block nicht umgebrochen werden.
                        if ((i == 0) && (match.Value.Length > maxCharWidth))
                        {
                            builder.Append(match.Value);
                            lineWidth = match.Value.Length;
                        }
                        else
                        {
                            // Example with width 10 and "Hello world again": "Hello " uses 6.
                            // Adding "world " would make 12, so it starts a new line. Then 6 + 5 =
                            // 11, so "again" also starts a new line.
                            if ((lineWidth + match.Value.Length) <= maxCharWidth)
                            {
                                builder.Append(match.Value);
                            }
                            else
                            {
                                if (builder.Length > 0)
                                {
                                    builder.Append(Environment.NewLine).Append(' ', spacesAfterNewLine);
                                }
                                builder.Append(match.Value);
                                lineWidth = 0;
                            }
                            lineWidth += match.Value.Length;
                        }
                    }
                }
            }
            // Null or empty text gives an empty string.
            return builder.ToString();
        }

        public static string WordWrapString(string text, int maxCharWidth)
        {
            return WordWrapString(text, maxCharWidth, 0);
        }
    }
}
